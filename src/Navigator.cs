/*
 * Rotates a random message and icon from the navi_message CSV in a speech box through a repeating
 * task. SetIconView shows a chosen row at a given position and stops the rotation; ResetPos moves
 * the box back and starts the rotation again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Navigator : MonoBehaviourExt {

    
    private CsvLoader naviCsv;
    private Vector3 initPos;

    [SerializeField] UnityFont waku;
    [SerializeField] Image icon;

    private int nextCount;
    private int currentCount;

    private SaveData mUserData = SaveData.Instance;

	// Use this for initialization
	void Start () {
        naviCsv = new CsvLoader("navi_message");
        waku.SetText(string.Empty);
        initPos = gameObject.transform.position;
        TaskExcutor.AddTask(taskViewMessage);
    }
	
	// Update is called once per frame
	void Update () {
        base.Update();
	}

    /// <summary>
    /// Picks a new random row when currentCount reaches 180: the first change comes at frame 180,
    /// later ones every 181 frames, about three seconds at 60 fps. It never returns false, so it
    /// runs until TaskClear.
    /// </summary>
    bool taskViewMessage(TaskParam param)
    {
        if (param.mProceedCount == 0)
        {
            nextCount = 180;
            currentCount = 0;
            var num = Random.Range(0, naviCsv.Count());
            _SetIconView(num);
        }
       
        if (currentCount >= nextCount)
        {
            var num = Random.Range(0, naviCsv.Count());
            _SetIconView(num);
            currentCount = 0;
            return true;
        }
        ++currentCount;
        return true; 
    }

    private void _SetIconView(int csvRowIndex)
    {
        string message = naviCsv.GetData<string>(csvRowIndex, "message");
        waku.SetText(message);

        string iconPath = naviCsv.GetData<string>(csvRowIndex, "icon");
        // Icons are Resources assets under Image/02_MainScene/comenttomic/, named by the CSV icon
        // column; a missing one leaves the sprite null.
        icon.sprite = Resources.Load<Sprite>("Image/02_MainScene/comenttomic/" + iconPath);
    }

    /// <summary>
    /// csvのインデックスの行を表示
    /// </summary>
    public void SetIconView(int csvRowIndex, float posx, float posy, float posz)
    {
        _SetIconView(csvRowIndex);
        gameObjectExt.transformExt.SetPosition(posx, posy, posz);
        TaskClear();
    }

    public void ResetPos()
    {
        gameObjectExt.transformExt.SetPosition(initPos);
        TaskExcutor.AddTask(taskViewMessage);
    }
}
