/*
 * Detail panel for one skill. Initialize fills the image, icon, name, text and numbers from a
 * SkillSchema and the skill CSV. The buttons open a catalog page, the skill URL or an achievement
 * screen, or they share to Twitter, LINE, Tumblr or a general picture share. A score of -1 means
 * none was given and selects the collection message instead of the score message. Opening the
 * achievement screen turns the buttons off until a polling task sees that screen gone.
 */
using System;
using System.IO;
using jp.co.zenvelia.share;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SkillInfoView : MonoBehaviourExt
{

	// Use this for initialization
	private void Awake()
	{
		backButton.onClick.AddListener(Close);
		catalogButton.onClick.AddListener(CatalogOpen);
		// The achievement button's listener is hooked only when the button is assigned.
		if (achievementButton != null)
		{
			achievementButton.onClick.AddListener(AchievementOpen);
		}
		URLOpenButton.onClick.AddListener(URLOpen);
		twitterOpenButton.onClick.AddListener(TwitterOpen);
		lineOpenButton.onClick.AddListener(LineOpen);
		tumblrOpenButton.onClick.AddListener(TumblrOpen);
		moreOpenButton.onClick.AddListener(MoreOpen);
	}

	[SerializeField]
	private Image image;
	[SerializeField]
	private Image icon;
	[SerializeField]
	private Text nameText;
	[SerializeField]
	private Text descriptionText;
	[SerializeField]
	private NumberTextImage percentageText;
	[SerializeField]
	private Button catalogButton;
	[SerializeField]
	private Button backButton;
	[SerializeField]
	private Button achievementButton;
	[SerializeField]
	private Button URLOpenButton;
	[SerializeField]
	private NumberTextImage scoreText;
	[SerializeField]
	private Button twitterOpenButton;
	[SerializeField]
	private Button lineOpenButton;
	[SerializeField]
	private Button tumblrOpenButton;
	[SerializeField]
	private Button moreOpenButton;
	/// <summary>
	/// Both callbacks start as empty lambdas, so they can be invoked with no subscribers attached.
	/// </summary>
	public Action Closed = () => { };
	public Action YouTubeOpened = () => { };

	private SkillSchema data;
	/// <summary>
	/// -1 marks that no score was given.
	/// </summary>
	private int score = -1;
	private GameObjectExt mScreenItem;

	private void buttonOff()
	{
		catalogButton.interactable = false;
		backButton.interactable = false;
		achievementButton.interactable = false;
		URLOpenButton.interactable = false;
		twitterOpenButton.interactable = false;
		lineOpenButton.interactable = false;
		tumblrOpenButton.interactable = false;
		moreOpenButton.interactable = false;
	}

	private void buttonOn()
	{
		catalogButton.interactable = true;
		backButton.interactable = true;
		achievementButton.interactable = true;
		URLOpenButton.interactable = true;
		twitterOpenButton.interactable = true;
		lineOpenButton.interactable = true;
		tumblrOpenButton.interactable = true;
		moreOpenButton.interactable = true;
	}

	/// <summary>
	/// Unity destroys the object at the end of the frame, so Closed still runs after Destroy.
	/// </summary>
	private void Close()
	{
		SoundManager.Instance.SEStart(SoundManager.SEID.Push2);
		Destroy(gameObject);
		Closed();
	}

	private void CatalogOpen()
	{
		SoundManager.Instance.SEStart(SoundManager.SEID.voice01);
		URLManager.Open("http://catalog.example/");
	}

	/// <summary>
	/// The polling task is queued before the screen instance exists. The buttons stay off until
	/// taskWaitForAchievementView finds the screen missing or inactive.
	/// </summary>
	private void AchievementOpen()
	{
		SoundManager.Instance.SEStart(SoundManager.SEID.Push1);
		TaskExcutor.AddTask(taskWaitForAchievementView, false);
		mScreenItem = Util.CreateInstance("Screen/ScreenAchievementFromResult");
		Debug.Log("ButtonOff");
		buttonOff();

	}

	public void AchievementClose()
	{
		Debug.Log("SkillInfoView AchievementClose");
		buttonOn();
	}
	private void URLOpen()
	{
		SoundManager.Instance.SEStart(SoundManager.SEID.Push1);
		// Initialize must have set data before this runs.
		URLManager.Open(data.Url);
		YouTubeOpened();
	}

	/// <summary>
	/// Index counts from 1, so Index 1 reads CSV row 0 for the comment image. The catalog button
	/// shows only when onCatalog is true, and score digits are set only for a real score. The
	/// method returns this for chaining.
	/// </summary>
	public SkillInfoView Initialize(SkillSchema data, bool onCatalog = false, int score = -1)
	{
		this.data = data;
		this.score = score;

		image.sprite = Resources.Load<Sprite>("Image/53_SpecialList/" + data.ImageName);
		CsvLoader csv = new CsvLoader("skill");
		string comment_image_name = csv.GetData<string>((data.Index - 1), "comment_image_name");
		icon.sprite = Resources.Load<Sprite>("Image/04_ResultScene/comment_brivivio/" + comment_image_name);
		nameText.text = data.SkillName;
		descriptionText.text = data.Text;
		percentageText.Set(data.Index);
		catalogButton.gameObject.SetActive(onCatalog);
		if (score != -1)
		{
			scoreText.Set(score);
		}
		return this;
	}

	private void TwitterOpen()
	{
		SoundManager.Instance.SEStart(SoundManager.SEID.Push1);
		SNSManager.Init();
		//まずログイン判定。なければLogin処理
		if (!SNSManager.IsAccessTwitter())
		{
			SNSManager.InitTwitter();
		}

		// With a score, the tweet is posted whatever the login state. Without one, it posts only
		// if access exists after InitTwitter. Both calls pass this object's name and the callback
		// method name so the result can come back.
		if (score != -1)
		{
			string postText = string.Format("なんなんですか！ゆうきせんせーのアプリにハマってますｗ\n「{0}」を放って再生数{1}ＰＶ達成！！\n http://app.example/ \n＃なんなんですか　＃ゆうきせんせー", data.SkillName, score);
			SNSManager.PostTweet(postText, ScreenShotManager.Instance.ScreenShot(), gameObject.name, "OnCallBackTweet");
		}
		else
		{
			string postText = string.Format("ゆうきせんせーの実験コレクション×１００！！\nゆうきせんせーの実験「{0}」を見たよー！\n http://app.example/ \n＃なんなんですか　＃ゆうきせんせー", data.SkillName);
			if (SNSManager.IsAccessTwitter())//ログイン状態か？
			{
				//通常ポスト
				SNSManager.PostTweet(postText, ScreenShotManager.Instance.ScreenShot(), gameObject.name, "OnCallBackTweet");
			}
		}
	}

	/// <summary>
	/// Only the "success" result is logged to analytics.
	/// </summary>
	private void OnCallBackTweet(string _args)
	{
		if (_args == "success")
		{
			GoogleAnalyticsAgent.Instance.LogSNS(GoogleAnalyticsAgent.LogSNSType.Twitter);
		}
		else
		{

		}
	}

	private void LineOpen()
	{
		SoundManager.Instance.SEStart(SoundManager.SEID.Push1);
		SNSManager.Init();

		if (score != -1)
		{
			string postText = string.Format("なんなんですか！ゆうきせんせーのアプリにハマってますｗ\n「{0}」を放って再生数{1}ＰＶ達成！！\n http://app.example/ \n＃なんなんですか　＃ゆうきせんせー", data.SkillName, score);
			SNSManager.PostLine(postText);
		}
		else
		{
			string postText = string.Format("ゆうきせんせーの実験コレクション×１００！！\nゆうきせんせーの実験「{0}」を見たよー！\n http://app.example/ \n＃なんなんですか　＃ゆうきせんせー", data.SkillName);
			SNSManager.PostLine(postText);
		}
		// LINE is logged right after posting, with no check of the result.
		GoogleAnalyticsAgent.Instance.LogSNS(GoogleAnalyticsAgent.LogSNSType.Line);
	}


	private void TumblrOpen()
	{
		SoundManager.Instance.SEStart(SoundManager.SEID.Push1);
		SNSManager.Init();
		Caching.CleanCache();
		// Each share writes the current screenshot to a new PNG named with a GUID, one folder
		// above the temporary cache path.
		string fname = Application.temporaryCachePath + "/../SavedScreen" + Guid.NewGuid() + ".png";//一時ファイル名を決める
		File.WriteAllBytes(fname, ScreenShotManager.Instance.ScreenShot());//保存

		if (score != -1)
		{
			string title = string.Format("なんなんですか！ゆうきせんせーのアプリにハマってますｗ");
			string postText = string.Format("「{0}」を放って再生数{1}ＰＶ達成！！\n http://app.example/ \n＃なんなんですか　＃ゆうきせんせー", data.SkillName, score);
			SNSManager.PostTumblr(title, postText, fname);
		}
		else
		{
			string title = string.Format("ゆうきせんせーの実験コレクション×１００！！");
			string postText = string.Format("ゆうきせんせーの実験「{0}」を見たよー！\n http://app.example/ \n＃なんなんですか　＃ゆうきせんせー", data.SkillName);
			SNSManager.PostTumblr(title, postText, fname);
		}
		GoogleAnalyticsAgent.Instance.LogSNS(GoogleAnalyticsAgent.LogSNSType.Tumblr);
	}

	private void MoreOpen()
	{
		SoundManager.Instance.SEStart(SoundManager.SEID.Push1);
		Caching.CleanCache();
		// Uses the same screenshot file handling as Tumblr, then hands the file and message to
		// DataShareManager.
		string fname = Application.temporaryCachePath + "/../SavedScreen" + Guid.NewGuid() + ".png";//一時ファイル名を決める
		File.WriteAllBytes(fname, ScreenShotManager.Instance.ScreenShot());//保存

		if (score != -1)
		{
			string postText = string.Format("なんなんですか！ゆうきせんせーのアプリにハマってますｗ\n「{0}」を放って再生数{1}ＰＶ達成！！\n http://app.example/ \n＃なんなんですか　＃ゆうきせんせー", data.SkillName, score);
			DataShareManager.Instance.SharePictureFile(postText, fname);
		}
		else
		{
			string postText = string.Format("ゆうきせんせーの実験コレクション×１００！！\nゆうきせんせーの実験「{0}」を見たよー！\n http://app.example/ \n＃なんなんですか　＃ゆうきせんせー", data.SkillName);
			DataShareManager.Instance.SharePictureFile(postText, fname);
		}
		GoogleAnalyticsAgent.Instance.LogSNS(GoogleAnalyticsAgent.LogSNSType.More);
	}

	/// <summary>
	/// Runs each step. Once the achievement screen is destroyed or hidden, it turns the buttons
	/// back on and clears this view's tasks.
	/// </summary>
	private bool taskWaitForAchievementView(TaskParam param)
	{
		Debug.Log("taskWaitForAchievementView");
		if (mScreenItem == null || mScreenItem.isActive() == false)
		{
			AchievementClose();
			TaskClear();
			Debug.Log("taskWaitForAchievementView false");
			return false;
		}
		Debug.Log("taskWaitForAchievementView true");
		return true;
	}
}
