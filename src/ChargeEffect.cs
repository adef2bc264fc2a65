/*
 * Grows a sprite from zero scale up to its original x size over and over. A task adds 0.06 to x
 * and y each frame and snaps both back to 0 once x passes the original size. Visibility is gated
 * by two flags set from outside, and the object is active only while both are true.
 */
using UnityEngine;

/// <summary>
/// 把持ダイスの演出で、槍がだんだん大きくなる演出を制御するクラス
/// </summary>
public class ChargeEffect : MonoBehaviourExt
{
	/// <summary>
	/// The width is captured in Awake before it is zeroed; the grow loop compares against it.
	/// </summary>
	float org_sizex;
	float addvalue;
	
    bool isActive = true;   // 表示してよいかどうか
    bool isActive2 = true;  // 表示してよいかどうか２

    new protected void Awake()
	{
        base.Awake();
		// 現在のサイズを取得しておく
		org_sizex = gameObjectExt.transform.localScale.x;
		// 最初は非表示にしておきたいので
		gameObjectExt.transformExt.SetLocalScaleX(0f);
		gameObjectExt.transformExt.SetLocalScaleY(0f);
		// 非表示にしておく
		gameObjectExt.SetShow(false);
	}

	void Start ()
	{
		// タスク登録
		TaskExcutor.AddTask(taskUpdateCharge);	
	}
	
	// Update is called once per frame
	new void Update ()
	{
        base.Update();
	}

	private bool taskUpdateCharge(TaskParam param)
	{
		// 初回
		if(param.mProceedCount == 0)
		{
			addvalue = 0.06f;
		        
		    // 表示開始
		    gameObjectExt.SetShow(true);
		}

		// With an original width of 1.0, x is 1.02 after 17 steps, which triggers the reset on the
		// next frame.
		if( gameObjectExt.transform.localScale.x > org_sizex)
		{
			gameObjectExt.transformExt.SetLocalScaleX(0f);
			gameObjectExt.transformExt.SetLocalScaleY(0f);
	        // Returns true in both branches, so the loop never ends by itself; SetPause is the way
	        // to halt it.
	        return true;
        }
		gameObjectExt.transformExt.AddLocalScaleX(addvalue);
		gameObjectExt.transformExt.AddLocalScaleY(addvalue);
		return true;
    }
	
	// ---
	public void SetPause(bool flag)
	{
		// Pauses or resumes this object's tasks, freezing the scale where it is.
		TaskPause(flag);
	}
	
	// リセットする
	public void Reset()
	{
		gameObjectExt.transformExt.SetLocalScaleX(0f);
		gameObjectExt.transformExt.SetLocalScaleY(0f);	}

    // 他スクリプトからの呼び出しで表示非表示を切り替える
    public void SetActive(bool value)
    {
        // 親の表示非表示切り替え
        isActive = value;
        // The final state depends on both flags, so showing with one setter does not override a
        // hide from the other.
        ChangeActive();
    }

    // 他スクリプトからの呼び出しで表示非表示を切り替える２
    public void SetActive2(bool value)
    {
        // 親の表示非表示切り替え
        isActive2 = value;
        ChangeActive();
    }

    // 表示可能フラグのチェック
    private void ChangeActive()
    {
        // どちらかでも非表示の指示が来ていたら非表示
        if (isActive && isActive2)
        {
            // 表示可能
            gameObject.SetActive(true);
        }
        else
        {
            // 表示不可
            gameObject.SetActive(false);
        }
    }
}
