/*
 * Switches between help and story pages and handles leaving the screen: the back button closes the
 * story view if it is open, otherwise it queues a task that shows an interstitial ad, polls until
 * the ad is over, then destroys this screen and tells Main to return to the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenHelpController : MonoBehaviourExt
{
	private Main main;

	[SerializeField] GameObject[] helpObjects;
	[SerializeField] GameObject[] storyObjects;
	[SerializeField] GameObject stroyButton;
	[SerializeField] Button backButton;
	
	new void Awake ()
	{
		base.Awake ();
		// Main is taken from the object named Manager; if none exists, GameObject.Find returns
		// null and this line throws.
		main = GameObject.Find ("Manager").gameObject.GetComponent<Main> ();	
		backButton.onClick.AddListener (OnClick);
		//ログ出力
		GoogleAnalyticsAgent.Instance.LogScreen (GoogleAnalyticsAgent.LogScreenType.Help);
	}
	

	public void onClickReturnGame ()
	{
		SoundManager.Instance.SEStart (SoundManager.SEID.Push2);
		TaskClear ();
		TaskExcutor.AddTask(taskWaitForeAD, false);
	}
	
	void ReturnGame ()
	{
		TaskClear();		
		gameObjectExt.Destory(); //mHelpFlagをオフにするため
		main.onClickReturnGameFromHelpMain ();
	}

	private bool taskWaitForeAD(TaskParam param)
	{
		if (param.mProceedCount == 0) {
			//Nend再生開始
			AdfurikunController.Instance.ShowAdfurikunIntersAd (AdfurikunController.FrequencyType.ReturnHelpToMain);
		}
		
		// Polled on each pass; returns false only after the ad has finished and ReturnGame has
		// run, and true while still waiting.
		if (AdfurikunController.Instance.IsOverAdInters()) {
			//ゲーム画面に戻る
			ReturnGame ();
			return false;
		}
		return true;
	}
	
	public void onStoryView ()
	{
		SoundManager.Instance.SEStart (SoundManager.SEID.Push1);
		StoryVewChange (true);
	}
	
	public void onStoryHide ()
	{
		SoundManager.Instance.SEStart (SoundManager.SEID.Push2);
		StoryVewChange (false);
	}
	
	private bool isStory = false;

	/*
	 * ストーリーとヘルプの見せるもの変更
	 * 
	 * @param isStory true:ストーリー表示　false:ヘルプ表示
	 */
	private void StoryVewChange(bool isStory)
	{
		this.isStory = isStory;
		foreach (GameObject storyObject in storyObjects) {
			storyObject.SetActive (isStory);
		}
		foreach (GameObject helpObject in helpObjects) {
			helpObject.SetActive (!isStory);
		}	
		stroyButton.SetActive (!isStory);
	}

	private void OnClick ()
	{
		if (isStory) {
			onStoryHide();
		} else {
			onClickReturnGame();
		}
	}
}
