/*
 * Flips a sprite between two frames every 15 task steps, and shows the object only while both
 * visibility flags are true.
 */
using UnityEngine;

public class Effect_GoGoGo : MonoBehaviourExt
{

	// Use this for initialization
	void Start()
	{
		TaskExcutor.AddTask(Animation, false);
	}

	// Update is called once per frame
	void Update()
	{
		base.Update();
	}

	/// <summary>
	/// Ends at step 15 and queues itself again, so its count restarts and the frame keeps toggling.
	/// </summary>
	private bool Animation(TaskParam param)
	{
        if (param.mProceedCount == 15)
        {
			index = index == 0 ? 1 : 0;
			image.sprite = anime[index];

			TaskExcutor.AddTask(Animation, false);
			return false;
		}
		return true;
	}

	private void SetActive()
	{
		gameObject.SetActive(isActive1 && isActive2);
	}

	public void SetActive1(bool value)
	{
		isActive1 = value;
		SetActive();
	}

	public void SetActive2(bool value)
	{
		isActive2 = value;
		SetActive();
	}

	[SerializeField]
	private Sprite[] anime;
	[SerializeField]
	private SpriteRenderer image;
	private int index;
	private bool isActive1;
	private bool isActive2;

}
