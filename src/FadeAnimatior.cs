/*
 * Fades the image's alpha out and back in over and over. Start queues the fade-out, and each fade
 * callback hands off to the other one once its step count reaches 60.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FadeAnimatior : MonoBehaviourExt
{
	[SerializeField]
	private Image image;

	void Start()
	{
		TaskExcutor.AddTask(taskFadeOut, false);
	}
	// Update is called once per frame
	void Update () {
		base.Update();
	}


	bool taskFadeIn(TaskParam param)
	{
		if (param.mProceedCount == 60)
		{
			TaskExcutor.AddTask(taskFadeOut, false);
			image.color = new Color(image.color.r, image.color.g, image.color.b, 1); 
			return false;
		}
		// Each step adds 1/60 to alpha. The value is pinned to exactly 1 at the hand-off, so float
		// drift over the 60 steps never builds up.
		image.color += new Color(0, 0, 0, 1f / 60);
		return true;
	}
	bool taskFadeOut(TaskParam param)
	{
		if (param.mProceedCount == 60)
		{
			TaskExcutor.AddTask(taskFadeIn, false);
			image.color = new Color(image.color.r, image.color.g, image.color.b, 0); 
			return false;
		}
		image.color -= new Color(0, 0, 0,1f/60);
		return true;
	}
}
