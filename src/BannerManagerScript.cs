/*
 * Keeps one banner and interstitial manager alive across scenes and drives the ad utility through
 * queued per-frame tasks. Start finds the utility by object name and queues a task that shows
 * banners 0 and 1 once the utility is active. An interstitial request clears the queue and
 * re-queues the banner wait if banners are not yet shown. It then queues a task that shows the ad
 * and leaves a waiting task behind. The close or not-displayed callback clears that waiting task.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BannerManagerScript : SingletonMonoBehaviour<BannerManagerScript>
{
	private AdfurikunUtility adfurikunUtility;
	int IndexInters;
	bool isBannerShown;
	
	void Awake ()
	{
		base.Awake ();
		// A duplicate created by reloading a scene destroys itself; only the first instance
		// survives and is kept across loads.
		if (this != BannerManagerScript.Instance)
		{
			Destroy(this.gameObject);
			return;
		}
		DontDestroyOnLoad(this.gameObject);
	}
	
	void Start ()
	{
		//アドフリ広告
		adfurikunUtility = GameObject.Find("AdfurikunUtility").GetComponent<AdfurikunUtility>();
		// Without the utility no task is queued, and the public entry points return early on the
		// same check.
		if(null == adfurikunUtility) {return;}
		TaskExcutor.AddTask(taskWaitForBanner);	
	}

	void Update ()
	{
        base.Update();	
	}

	void ShowAdfurikunBannerAd(int index, bool show)
	{
		if(null == adfurikunUtility) {return;}

		// 指定Indexのバナーを表示
		if( true == show )
		{
			adfurikunUtility.showBannerAd(index);
		}
		else
		{	
			adfurikunUtility.hideBannerAd(index);
		}
	}
	#region AdfurikunBannerAd
	/// <summary>
	/// Returns true, so it is polled again, until the utility is active. It then shows both
	/// banners, records that they are up and returns false to finish.
	/// </summary>
	bool taskWaitForBanner(TaskParam param)
	{     
        if (adfurikunUtility.isActiveAndEnabled == true)
        {
			ShowAdfurikunBannerAd(0, true);
			ShowAdfurikunBannerAd(1, true);
			isBannerShown = true;
            return false;
        }
        return true;
    }
    #endregion
    
	#region AdfurikunInterstitialAd
	public void ShowAdfurikunIntersAd(int index)
	{
		if(null == adfurikunUtility) {return;}
		
		// 表示するインタースティシャルのindex指定
		IndexInters = index;
		
		// Clearing first drops any pending interstitial task, so only the latest index is shown. A
		// banner wait that is still pending is queued again ahead of it.
		TaskClear();
		// The banner wait is queued ahead of the interstitial, so banners still come up first when
		// the clear removed their pending task.
		if (!isBannerShown) { TaskExcutor.AddTask(taskWaitForBanner); }
		TaskExcutor.AddTask(taskViewADInters);
	}
	bool taskViewADInters(TaskParam param)
	{
       if (adfurikunUtility.isActiveAndEnabled == true)
        {
			adfurikunUtility.showIntersAd(this.gameObject, IndexInters);
			// The waiting task keeps the queue from ending while the ad is on screen, so
			// isOverAdInters stays false until a callback clears it.
			TaskExcutor.AddTask(taskWaitFoInters);
            return false;
        }
        return true;
    }

    /// <summary>インタースティシャル広告が閉じられたタイミングで呼ばれます</summary>
    /// <param name="index">AddB列</param>
	public void AdfurikunIntersAdClose(int index) {
        Debug.Log ("AdfurikunIntersAdClose index:" + index);
		
		TaskClear();	// タスク解放
    }

    /// <summary>インタースティシャルが表示されなかった時に呼ばれます</summary>
    /// <param name="index">AddB列</param>
	public void AdfurikunIntersAdNotDisplayed(int index) {
        Debug.Log ("AdfurikunIntersAdNotDisplayed index:" + index);

		adfurikunUtility.cancelIntersAd();
		// A failed display cancels the ad in the utility and then clears the queue, so callers see
		// the interstitial as over just as they do after a normal close.
		TaskClear();	// タスク解放
    }
		
	/// <summary>
	/// Never finishes by itself; only TaskClear from the close or not-displayed callback ends it.
	/// </summary>
	bool taskWaitFoInters(TaskParam param)
	{
		// タスク解放された場合にtrueを返す
        return true;
    }
    
    public bool isOverAdInters(){
		if (isTaskEnd ()) {
			return true;
		}
		return false;
	}
    #endregion
}
