/*
 * Shows one achievement. SetAchievement stores its id, clears pending tasks and queues
 * taskViewAchievement, whose first pass bumps the saved count for that id, reports completion to
 * analytics once every CSV row has an entry, and fills the icon, comment image, title and text
 * from the achievement CSV. From the tenth pass of that task the back button appears. Each share
 * button builds a message from the achievement name, hands it with a screenshot where needed to a
 * sharing service, then logs the share. mCsv is created in Start, so the task and the buttons need
 * Start to have run first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using jp.co.zenvelia.share;
using System.IO;

public class ScreenAchievement : MonoBehaviourExt
{
	CsvLoader mCsv;
	int mAchievement_id;
	
	[SerializeField] UnityFont mTextIcon;
	[SerializeField] UnityFont mText;
	
	[SerializeField] Button backButton;
	[SerializeField] GameObject backButtonObj;
	
	[SerializeField] Button TwitterOpenButton;
	[SerializeField] Button LineOpenButton;
	[SerializeField] Button TumblrOpenButton;
	[SerializeField] Button moreOpenButton;

	[SerializeField] Image mIcon;
	[SerializeField] Image brivivioImage;
	Sprite[] achievement_sprites;

	SaveData mUserData = SaveData.Instance;

	/**
	 * 初期化処理
	 *
	 */
	protected new void Awake ()
	{
		base.Awake ();		
		// Clears the title and icon until an achievement is set, and hides the back button until
		// the view task has run ten times.
		mTextIcon.SetText (string.Empty);
		mIcon.sprite = null;		
		TwitterOpenButton.onClick.AddListener (TwitterOpen);	
		backButton.onClick.AddListener (Close);
		backButtonObj.SetActive (false);
		LineOpenButton.onClick.AddListener (LineOpen);
		TumblrOpenButton.onClick.AddListener (TumblrOpen);
		moreOpenButton.onClick.AddListener (MoreOpen);
	}

	/*
	 * start
	 */
	void Start ()
	{
		mCsv = new CsvLoader ("achievement");
	}

	/*
	 * update
	 */
	new void Update ()
	{
		base.Update ();
	}

	//スプライト設定
	private void SetAchievementImage (string image_name)
	{
		mIcon.sprite = Resources.Load<Sprite> ("Image/52_ReraItemList/" + image_name);
		
		// The comment image is looked up by the stored id, not by image_name, so mAchievement_id
		// must be set before this is called.
		string image = mCsv.FindGetDataFromKey<string> ("achievement_id", mAchievement_id.ToString (), "comment_image_name");
		
		brivivioImage.sprite = Resources.Load<Sprite> ("Image/04_ResultScene/comment_brivivio/" + image);
	}

	public void SetAchievement (int item)
	{
		Debug.Log ("achievementid:" + item);
		mAchievement_id = item;
		TaskClear ();

		int num = mUserData.achievementData.GetValue (mAchievement_id, 0);
		if (num > 0) {
			TaskExcutor.AddTask (taskViewAchievement, false);
		} else {			
			TaskExcutor.AddTask (taskViewAchievement, false);
		}		
	}

	private bool taskViewAchievement (TaskParam param)
	{
		// Runs the loading step only on the first pass of the task.
		if (param.mProceedCount == 0) {
			//今何個あるかメモ
			int before_count = mUserData.achievementData.Count;
			//新規分を１つ加算
			int value = mUserData.achievementData.GetValue (mAchievement_id, 0);
			// If the id was new, the entry count grows; for example 4 entries become 5, and if the
			// CSV has 5 rows the completion event is logged.
			mUserData.achievementData.Add (mAchievement_id, value + 1);
			
			//解析
			if (before_count != mUserData.achievementData.Count) {
				//おめでとう！新規のイベントがあります！
				if (mUserData.achievementData.Count == mCsv.Count()) {
					//AllGetしたときの解析
					GoogleAnalyticsAgent.Instance.LogItemCompleted ();
				}
			}
	
			string image_name = mCsv.FindGetDataFromKey<string> ("achievement_id", mAchievement_id + string.Empty, "image_name");
			SetAchievementImage (image_name);
	
			string title = mCsv.FindGetDataFromKey<string> ("achievement_id", mAchievement_id + string.Empty, "achievement_name");
			mTextIcon.SetText (string.Empty + title);
	
			var text = mCsv.FindGetDataFromKey<string> ("achievement_id", mAchievement_id + string.Empty, "text");
			mText.SetText (string.Empty + text);
		}
		
		// Runs on every pass from the tenth on; the task returns true on each pass.
		if(param.mProceedCount >= 10)
		{
			backButtonObj.SetActive(true);
		}

		return true;
	}
	
	private bool taskWaitForPlayVideo (TaskParam param)
	{
		return true;
	}

	private void callbackVideo (bool arg0, string arg1)
	{
		Debug.Log ("callbackVideo arg0:" + arg0);
		Debug.Log ("callbackVideo arg1:" + arg1);
		// Restarts the view from a fresh task queue, so the first-pass loading step runs again.
		TaskClear ();
		TaskExcutor.AddTask (taskViewAchievement, false);
	}
	
	public bool isOver ()
	{
		// Reports not over while the task executor is absent.
		if (TaskExcutor == null) {
			return false;
		}
		return isTaskEnd ();
	}

	//-- 画面終了
	public new void Destory ()
	{
		TaskClear ();
		base.Destory ();
	}

	//-- TwitterOpen 呼び出し
	private void TwitterOpen ()
	{
		SoundManager.Instance.SEStart (SoundManager.SEID.Push1);
		SNSManager.Init ();
		// Twitter is initialised only when not yet accessible, and the post is attempted only if
		// access exists afterward.
		if (!SNSManager.IsAccessTwitter()) {
			SNSManager.InitTwitter ();	
		}		
		string title = mCsv.FindGetDataFromKey<string> ("achievement_id", mAchievement_id + string.Empty, "achievement_name");
		string text = string.Format ("なんなんですか！ほしのタローのアプリにハマってますｗ\nほしのタローグッズ「{0}」をゲット！\n http://share.example/app ＃なんなんですか　＃ほしのタロー", title);
		if (SNSManager.IsAccessTwitter()) {
			// OnCallBackTweet is named here only as a string, so renaming that method needs this
			// argument changed too.
			SNSManager.PostTweet (text, ScreenShotManager.Instance.ScreenShot(), gameObject.name, "OnCallBackTweet");
		}
	}

	//-- TwitterOpen 呼び出し
	void OnCallBackTweet (string _args)
	{
		// Only a "success" result is logged to analytics.
		if (_args == "success") {
		
			//ログ出力
			GoogleAnalyticsAgent.Instance.LogSNS (GoogleAnalyticsAgent.LogSNSType.Twitter);

		} else {
		}
	
	}
	
	//-- link_button_press 呼び出し
	void LineOpen ()
	{
		SoundManager.Instance.SEStart (SoundManager.SEID.Push1);
		SNSManager.Init ();
		string title = mCsv.FindGetDataFromKey<string> ("achievement_id", mAchievement_id + string.Empty, "achievement_name");
		string text = string.Format ("なんなんですか！ほしのタローのアプリにハマってますｗ\nほしのタローグッズ「{0}」をゲット！\n http://share.example/app ＃なんなんですか　＃ほしのタロー", title);
		// The share is logged right after posting, without waiting for a result.
		SNSManager.PostLine (text);
		//ログ出力
		GoogleAnalyticsAgent.Instance.LogSNS (GoogleAnalyticsAgent.LogSNSType.Line);
	}
	
	//-- link_button_press 呼び出し
	void TumblrOpen ()
	{
		SoundManager.Instance.SEStart (SoundManager.SEID.Push1);
		
		SNSManager.Init ();

		string title = mCsv.FindGetDataFromKey<string> ("achievement_id", mAchievement_id + string.Empty, "achievement_name");	
		
		// Writes to SavedScreen plus a new GUID in the parent of the temporary cache path, so each
		// share gets a separate file.
		string path = Application.temporaryCachePath + "/../SavedScreen" + Guid.NewGuid().ToString() + ".png";
		File.WriteAllBytes( path, ScreenShotManager.Instance.ScreenShot() );
		
		string title1,text1;
		// Tumblr gets the lead sentence as its title and the rest of the message as its body.
		title1 = string.Format("なんなんですか！ほしのタローのアプリにハマってますｗ");
		text1 = string.Format("ほしのタローグッズ「{0}」をゲット！\n http://share.example/app ＃なんなんですか　＃ほしのタロー", title);
		
		SNSManager.PostTumblr(title1, text1, path);

		//ログ出力
		GoogleAnalyticsAgent.Instance.LogSNS (GoogleAnalyticsAgent.LogSNSType.Tumblr);
	}

	//-- link_button_press 呼び出し
	void MoreOpen ()
	{
		SoundManager.Instance.SEStart (SoundManager.SEID.Push1);
		string title = mCsv.FindGetDataFromKey<string> ("achievement_id", mAchievement_id + string.Empty, "achievement_name");

		string path = Application.temporaryCachePath + "/../SavedScreen" + Guid.NewGuid().ToString() + ".png";
		File.WriteAllBytes( path, ScreenShotManager.Instance.ScreenShot() );
		
		string text = string.Format ("なんなんですか！ほしのタローのアプリにハマってますｗ\nほしのタローグッズ「{0}」をゲット！\n http://share.example/app ＃なんなんですか　＃ほしのタロー", title);
		// Passes the message and the written file's path to the share manager.
		DataShareManager.Instance.SharePictureFile(text,path);

		//ログ出力
		GoogleAnalyticsAgent.Instance.LogSNS (GoogleAnalyticsAgent.LogSNSType.More);
	}

	/**
	 * ゲームシーンに戻る処理
	 *
	 * @method Close
	 */
	private void Close ()
	{
		SoundManager.Instance.SEStart (SoundManager.SEID.Push2);
		// Only clears tasks; the screen object is not removed here.
		TaskClear ();
	}
}
