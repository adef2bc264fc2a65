/*
 * Sends events, screen views and purchases to Google Analytics through the GoogleAnalyticsV3
 * component on the same object. Every hit built here carries custom dimension 1 set to a
 * per-install user id kept in PlayerPrefs, so hits from one device can be grouped. The enum
 * overloads turn LogScreenType and LogSNSType values into fixed names and forward them to the
 * string-based methods. An application launch event is sent from Start.
 */
using UnityEngine;

[RequireComponent(typeof(GoogleAnalyticsV3))]
public class GoogleAnalyticsAgent : SingletonMonoBehaviour<GoogleAnalyticsAgent>
{

	public enum LogScreenType
	{
		Title,
		Main,
		Achievement,
		Item,
		Ranking,
		Help,
		Option,
		Result,
	}
	public enum LogSNSType
	{
		Twitter,
		Line,
		Tumblr,
		More,
	}


	private GoogleAnalyticsV3 ga;
	/// <summary>
	/// The id is created lazily on first read as the device identifier plus a new GUID, then saved.
	/// Every later read returns the stored value, so it stays the same across sessions until
	/// PlayerPrefs is cleared.
	/// </summary>
	private string UserId
	{
		get
		{
			var userId = PlayerPrefs.GetString("GoogleAnalytics_UserID", string.Empty);
			if (string.IsNullOrEmpty(userId))
			{
				userId = SystemInfo.deviceUniqueIdentifier + System.Guid.NewGuid();
				PlayerPrefs.SetString("GoogleAnalytics_UserID", userId);
			}
			return userId;
		}
	}
		
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		// Awake runs before Start, so ga is already set when Start sends the launch event.
		ga = GetComponent<GoogleAnalyticsV3>();
	}

	void Start()
	{
		LogEvent("アプリケーション", "起動", string.Empty, 0);
	}

	/// <summary>
	/// 商品購入の場合のみ。
	/// </summary>
	/// <param name="storeProduct">Store product.</param>
	public void LogProduct(Item.StoreProduct storeProduct)
	{
		// A fresh GUID gives every purchase its own transaction id. Reusing that same id in the
		// item hit below links the item to this transaction.
		var transactionId = UserId + System.Guid.NewGuid();
		// Tax and shipping are both sent as 0, and the currency is fixed to JPY.
		ga.LogTransaction(transactionId, "UnityIAP", storeProduct.Price, 0,0,"JPY");
		ga.LogItem(new ItemHitBuilder()
			.SetTransactionID(transactionId)
			.SetCategory("課金アイテム")
			.SetName(storeProduct.Name)
			.SetSKU(storeProduct.ProductInfo.Id)
			.SetPrice(storeProduct.Price)
			.SetQuantity(1)
			.SetCurrencyCode("JPY")
			.SetCustomDimension(1,UserId)
		);
	}

	/// <summary>
	/// Logs the event.
	/// </summary>
	/// <param name="eventCategory">Event category.</param>
	/// <param name="eventAction">Event action.</param>
	/// <param name="eventLabel">Event label.</param>
	/// <param name="value">Value.</param>
	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		// The value goes out as the event value. For example, LogSkillRetrieved passes the skill's
		// Index here.
		ga.LogEvent(new EventHitBuilder()
			.SetEventCategory(eventCategory)
			.SetEventAction(eventAction)
			.SetEventLabel(eventLabel)
			.SetEventValue(value)
			.SetCustomDimension(1,UserId)
		);
	}

	/// <summary>
	/// Logs the screen.
	/// </summary>
	/// <param name="name">Name.</param>
	public void LogScreen(string name)
	{
		ga.LogScreen(new AppViewHitBuilder()
			.SetScreenName(name)
			.SetCustomDimension(1,UserId)
		);
	}


	/// <summary>
	/// Logs the skill retrieved.
	/// </summary>
	/// <param name="skill">Skill.</param>
	public void LogSkillRetrieved(SkillSchema skill)
	{
		LogEvent("必殺技", "回収", skill.SkillName, skill.Index);
	}

	/// <summary>
	/// Logs the skill completed.
	/// </summary>
	public void LogSkillCompleted()
	{
		LogEvent("必殺技", "コンプリート", string.Empty, 0);
	}

	/// <summary>
	/// Logs the item completed.
	/// </summary>
	public void LogItemCompleted()
	{
		LogEvent("レアアイテム", "コンプリート", string.Empty, 0);
	}

	#region ScreenName

	/// <summary>
	/// Logs the SNS.
	/// </summary>
	/// <param name="target">Target.</param>
	public void LogSNS(LogSNSType target)
	{
		LogEvent("SNS", GetNameLogSNS(target), string.Empty, 0);
	}

	/// <summary>
	/// Logs the screen.
	/// </summary>
	/// <param name="name">Name.</param>
	public void LogScreen(LogScreenType name)
	{
		LogScreen(GetNameLogScreen(name));
	}
	#endregion

	/// <summary>
	/// Logs the play.
	/// </summary>
	public void LogPlay()
	{
		LogEvent("ゲーム", "施行", string.Empty, 0);
	}

	/// <summary>
	/// Any value not matched by a case falls through to an empty string, so the SNS event is still
	/// sent, just with an empty action.
	/// </summary>
	private string GetNameLogSNS(LogSNSType type)
	{
		switch(type)
		{
		case LogSNSType.Twitter:
			return "Twitter";
		case LogSNSType.Line:
			return "Line";
		case LogSNSType.Tumblr:
			return "Tumblr";
		case LogSNSType.More:
			return "More";
		}
		return string.Empty;
	}

	/// <summary>
	/// Like GetNameLogSNS, an unmatched value returns an empty screen name rather than throwing.
	/// </summary>
	private string GetNameLogScreen(LogScreenType type)
	{
		switch(type)
		{
		case LogScreenType.Title:
			return "Title";
		case LogScreenType.Main:
			return "Main";
		case LogScreenType.Achievement:
			return "Achievement";
		case LogScreenType.Item:
			return "Item";
		case LogScreenType.Ranking:
			return "Ranking";
		case LogScreenType.Help:
			return "Help";
		case LogScreenType.Option:
			return "Option";
		case LogScreenType.Result:
			return "Result";

		}
		return string.Empty;
	}
}
