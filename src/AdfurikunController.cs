/*
 * Decides by a configured percentage whether to show an interstitial ad at a given screen
 * transition, and forwards the request to the banner manager. Each FrequencyType has an inspector
 * field that holds a chance from 0 to 100. IsShowRandom rolls from 1 to 100 and compares the roll
 * with that field. Awake sets the static Instance and finds the banner manager through the
 * GameObject named "AdFullyBanner". If that object is missing, Find returns null and Awake throws.
 */
using System;
using UnityEngine;

// アドフリ動画周りの処理を集約
public class AdfurikunController : MonoBehaviour
{
	// 広告表示頻度タイプ
	public enum FrequencyType
	{
		ReturnResultToMain,			// リザルトからメインページに戻る
		ReturnAchievementToMain,	// 達成率からメインページに戻る
		ReturnItemToMain,			// アイテムページからメインページに戻る
		ReturnOptionToMain,			// オプションからメインページに戻る
		ReturnHelpToMain,			// ヘルプからメインページに戻る
		AchievementPageChange,		// 達成率のメインが変わった時
		Boot,						// 起動時
	}

	// 表示頻度類
	[SerializeField]
	private int returnResultToMain;		// リザルトからメインページに戻る
	[SerializeField]
	private int returnAchievementToMain;// 達成率からメインページに戻る
	[SerializeField]
	private int returnItemToMain;		// アイテムページからメインページに戻る
	[SerializeField]
	private int returnOptionToMain;		// オプションからメインページに戻る
	[SerializeField]
	private int returnHelpToMain;		// ヘルプからメインページに戻る
	[SerializeField]
	private int achievementPageChange;	// 達成率のメインが変わった時
	[SerializeField]
	private int boot;					// 起動時

    /// <summary>
    /// Holds whichever instance ran Awake last, with no duplicate check, so a second controller
    /// replaces the reference.
    /// </summary>
    public static AdfurikunController Instance = null;
	
	// バナー表示 大＝0、小=1
	BannerManagerScript mBannerManager;

	void Awake(){
        Instance = this;

		// バナー表示 大＝0、小=1
		mBannerManager = GameObject.Find("AdFullyBanner").gameObject.GetComponent<BannerManagerScript>();
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Index 0 is passed for every type; the type only selects which probability applies.
	/// </summary>
	public void ShowAdfurikunIntersAd(FrequencyType type)
	{
		// 必要なタイミングのみ表示
		if ( true == IsShowRandom(type) )
		{
			mBannerManager.ShowAdfurikunIntersAd (0);	
		}
	}

	/// <summary>
	/// Delegates to the banner manager, which reports whether its ad task queue has finished.
	/// </summary>
	public bool IsOverAdInters()
	{
		// 丸枠、チラ見せ表示
		return mBannerManager.isOverAdInters();
	}

	//指定パーセンテージに合わせてランダムでtrueを返す
	private bool IsShowRandom(FrequencyType type)
	{
		switch( type )
		{
			case FrequencyType.ReturnResultToMain:

				// Integer Random.Range excludes its upper bound, so the roll is 1 to 100. A field
				// of 30 shows the ad on 30 of 100 rolls. A field of 0 or less never shows it, and
				// 100 or more always does.
				if (UnityEngine.Random.Range (1, 101) <= returnResultToMain) 
				{
					return true;
				}
				return false;

			case FrequencyType.ReturnAchievementToMain:
				
				if (UnityEngine.Random.Range (1, 101) <= returnAchievementToMain) 
				{
					return true;
				}
				return false;

			case FrequencyType.ReturnItemToMain:
				if (UnityEngine.Random.Range (1, 101) <= returnItemToMain) 
				{
					return true;
				}
				return false;

			case FrequencyType.ReturnOptionToMain:
				if (UnityEngine.Random.Range (1, 101) <= returnOptionToMain) 
				{
					return true;
				}
				return false;

			case FrequencyType.ReturnHelpToMain:
				if (UnityEngine.Random.Range (1, 101) <= returnHelpToMain) 
				{
					return true;
				}
				return false;

			case FrequencyType.AchievementPageChange:
				if (UnityEngine.Random.Range (1, 101) <= achievementPageChange) 
				{
					return true;
				}
				return false;

			case FrequencyType.Boot:
				if (UnityEngine.Random.Range (1, 101) <= boot) 
				{
					return true;
				}
				return false;
		}
		// Reached only by a value outside the declared enum members, which never shows an ad.
		return false;
	}
}
