/*
 * Slides a skill cut-in panel to x = 0, then shows the skill name matched to BustUp's charge power
 * and holds it. On request it fades panel and text out, then snaps back to the start position and
 * color recorded in Awake. StartCutIn and StartFadeOut each call TaskClear first, so a new
 * sequence replaces any sequence still running. debugMain reinitializes the save data and saves
 * it.
 */
using UnityEngine;

public class CutIn : MonoBehaviourExt
{
	void Awake()
	{
		base.Awake();
		startpos = gameObjectExt.transform.position;
		srcColor = gameObjectExt.GetColor();

		bustup = GameObject.Find("BustUp").GetComponent<BustUp>();

		mSkillCsv = new CsvLoader("skill");
	}

	void Start()
	{

	}

	void Update()
	{
		base.Update();
	}

	/// <summary>
	/// The text is cleared on the first step. Once the ease ends, a power of 0 or below keeps the
	/// fallback name, while a power of 3 looks up the row whose "index" column holds "3".
	/// </summary>
	private bool taskCutIn(TaskParam param)
	{
		if (param.mProceedCount == 0)
		{
			mTextSkill.SetText(string.Empty);
		}

		if (gameObjectExt.transformExt.EasingToX(0f, 0.5f) == true)
		{
			string skillName = "スカ";
			int power = bustup.ChargePower;
			if (power > 0)
			{
				Debug.Log("chargePower:" + power);
				skillName = mSkillCsv.FindGetDataFromKey<string>("index", string.Empty + power, "skill_name");
			}

			mTextSkill.SetText(skillName);
			TaskExcutor.AddTask(taskWaitCutIn, false);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Ends on the first step whose count passes 60.
	/// </summary>
	private bool taskWaitCutIn(TaskParam param)
	{
		if (param.mProceedCount > 60)
		{
			return false;
		}
		return true;
	}

	private bool taskFadeOut(TaskParam param)
	{
		if (param.mProceedCount == 0)
		{
			targetColor = srcColor;
			targetColor.a = 0;

			targetTextColor = mTextSkill.GetColor();
			targetTextColor.a = 0;
		}

		mTextSkill.LinearColor(ref targetTextColor, 0.02f);
		// After the fade, text alpha goes back to 1 so the next cut-in's text is visible, and
		// Reset restores position and color.
		if (gameObjectExt.LinearColorTo(ref targetColor, 0.02f) == true)
		{
			mTextSkill.SetColor(new Color(mTextSkill.GetColor().r, mTextSkill.GetColor().g, mTextSkill.GetColor().b, 1));
			Reset();
			return false;
		}
		return true;
	}

	public void StartCutIn()
	{
		TaskClear();
		TaskExcutor.AddTask(taskCutIn, false);
	}

	public void StartFadeOut()
	{
		TaskClear();
		TaskExcutor.AddTask(taskFadeOut, false);
	}

	public void Reset()
	{
		gameObjectExt.transform.position = startpos;
		gameObjectExt.SetColor(srcColor);
	}

	private Vector3 startpos;
	private Color srcColor;
	[SerializeField]
	private UnityFont mTextSkill;
	private CsvLoader mSkillCsv;
	private BustUp bustup;

	private Color targetColor;
	private Color targetTextColor;

}

public class debugMain : MonoBehaviourExt
{
	SaveData data = SaveData.Instance;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		base.Update();
	}

	public void OnResetSaveData()
	{
		data.Init();
		data.Save();
	}
}
