// Stand-in for the SNS share plug-ins (SNSManager, jp.co.zenvelia.share.DataShareManager): no network; each post prints what it would post.
using UnityEngine;

public static class SNSManager
{
	static bool twitterAccess;

	public static void Init() { }

	public static bool IsAccessTwitter()
	{
		return twitterAccess;
	}

	/// <summary>Grants Twitter access to the local account.</summary>
	public static void InitTwitter()
	{
		twitterAccess = true;
		Debug.Log("[SNS] twitter: access granted");
	}

	/// <summary>Posts, then answers "success" to method on the object named objectName.</summary>
	public static void PostTweet(string text, byte[] image, string objectName, string method)
	{
		Debug.Log("[SNS] twitter: " + text + " <" + (image == null ? 0 : image.Length) + "-byte image>");
		var target = GameObject.Find(objectName);
		if (target != null) target.SendMessage(method, "success");
	}

	public static void PostLine(string text)
	{
		Debug.Log("[SNS] line: " + text);
	}

	public static void PostTumblr(string title, string text, string imagePath)
	{
		Debug.Log("[SNS] tumblr: " + title + " " + text + " " + imagePath);
	}
}

namespace jp.co.zenvelia.share
{
	public class DataShareManager
	{
		static DataShareManager instance;

		public static DataShareManager Instance
		{
			get
			{
				if (instance == null) instance = new DataShareManager();
				return instance;
			}
		}

		public void SharePictureFile(string text, string imagePath)
		{
			Debug.Log("[SNS] share: " + text + " " + imagePath);
		}
	}
}
