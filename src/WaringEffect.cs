/*
 * Plays a warning banner. OnStart hides the GoGoGo effect through its second flag, then queues
 * eight Move tasks, a rare-enemy spawn, twelve frame toggles and a final Init. Init shows the
 * effect again and restores the position. isOn blocks a second start until Init or Reset runs.
 */
using UnityEngine;

public class WaringEffect : MonoBehaviourExt
{

	// Use this for initialization
	void Start()
	{
	}

    public void OnStart()
    {
        if(isOn)
        {
            return;
        }
		SoundManager.Instance.SEStart(SoundManager.SEID.Warning1);
		effect_GoGoGo.SetActive2(false);
		isOn = true;

		for (int i = 0; i < 8; i++)
		{
			TaskExcutor.AddTask(Move);
		}
		TaskExcutor.AddTask(GemerateRareEnemy);
		for (int i = 0; i < 12; i++)
		{
			TaskExcutor.AddTask(Animation);
		}
		TaskExcutor.AddTask(Init);
	}

	// Update is called once per frame
	void Update()
	{
		base.Update();
	}

	private bool Init(TaskParam param)
	{
		effect_GoGoGo.SetActive2(true);
		isOn = false;
		transform.localPosition = new Vector3(-25, 3.5f, 0);
		return false;
	}

	private bool Animation(TaskParam param)
	{
		if (param.mProceedCount == 15)
		{
			index = index == 0 ? 1 : 0;
			image.sprite = anime[index];
			return false;
		}

		return true;
	}

	private bool Move(TaskParam param)
	{
		if (param.mProceedCount == 15)
		{
			index = index == 0 ? 1 : 0;
			image.sprite = anime[index];
			return false;
		}

		// Steps 0 to 14 each add 0.20833333, about 3.125 per Move. Eight Moves add 25, the same
		// size as the -25 x that Init and Reset restore.
		transform.position += new Vector3(0.20833333f, 0);

		return true;
	}

	public void Reset()
	{
		TaskClear();
		effect_GoGoGo.gameObject.SetActive(true);
		isOn = false;
		transform.localPosition = new Vector3(-25, 3.5f, 0);
	}

	private bool GemerateRareEnemy(TaskParam param)
	{
		Main.Instance.GenerateRaraEnemy();
		return false;
	}

	[SerializeField]
	private Sprite[] anime;
	[SerializeField]
	private SpriteRenderer image;
	[SerializeField]
	private Effect_GoGoGo effect_GoGoGo;

	private int index;
	private bool isOn;
}
