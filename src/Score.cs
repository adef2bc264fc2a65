/*
 * Floating score text drawn on GameCanvas that rises one unit while fading out, then destroys
 * itself.
 */
using UnityEngine;

public class Score : UnityFont
{
	protected void Awake()
	{
		base.Awake();
		SetCanvas("GameCanvas");
		TaskExcutor.AddTask(viewScore);
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		base.Update();
	}

	/// <summary>
	/// Alpha drops 0.01 per step. Only the finished fade ends the task; the rise finishing does
	/// not.
	/// </summary>
	private bool viewScore(TaskParam param)
	{
		if (param.mProceedCount == 0)
		{
			targetY = gameObject.transform.position.y + 1;
			srcColor = GetColor();
			targetColor = srcColor;
			targetColor.a = 0;
		}

		gameObjectExt.transformExt.LinearToY(targetY, 0.02f);
		if (LinearColor(ref targetColor, 0.01f))
		{
			Destory();
			return false;
		}

		return true;
	}

	private float targetY;
	private Color srcColor;
	private Color targetColor;
}
