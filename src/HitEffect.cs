using UnityEngine;

/// <summary>
/// Short effect that destroys itself after 60 ticks.
/// </summary>
public class HitEffect : MonoBehaviourExt
{
	// Use this for initialization
	protected void Awake()
	{
		base.Awake();
		TaskExcutor.AddTask(taskStart, false);
	}

	// Update is called once per frame
	void Update()
	{
		base.Update();
	}

	private bool taskStart(TaskParam param)
	{
		if(param.mProceedCount >= 60)
		{
			TaskClear();
			gameObjectExt.Destory();
			return false;
		}
		return true;
	}
}
