/*
 * Uses Google Play Games as the backend for Unity's Social API. The constructor configures and
 * activates the platform, then starts sign-in; a callback stores the result, which callers poll
 * with isAuthSuccess. ReportScore and ShowLeaderboardUI both target the leaderboard id from
 * GPGSIds.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class GooglePlayGameServices {
	

	private RankingLoginState mbState;
	
	public GooglePlayGameServices()
	{
		Debug.Log("読み込み前");
		// The platform is initialized and activated before the Authenticate call below, because
		// that call goes through Social.
		var config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate ();
		
		Debug.Log("読み込み中");
		// Stays NONE until ProcessAuthentication runs, so isAuthSuccess cannot tell "pending" from
		// "never started".
		mbState = RankingLoginState.NONE;
		try
		{
			Social.localUser.Authenticate(ProcessAuthentication);
		}catch(System.Exception e) {
			Debug.Log(e.ToString ());
			// The exception is rethrown after logging, so the constructor fails and the caller
			// gets no instance.
			throw;
		}
		Debug.Log("読み込み後");
	}
	
	
	void ProcessAuthentication(bool success)
	{
		if (success)
		{
			Debug.Log("Authenticated, checking achievements");
			mbState = RankingLoginState.OK;
		}
		else
		{
			Debug.Log("Failed to authenticate");
			mbState = RankingLoginState.ERROR;
		}
	}
	
	public RankingLoginState isAuthSuccess()
	{
		return mbState;
	}


	
	/// <summary>
	/// スコア報告
	/// </summary>
	/// <param name="score">Score.</param>
	public void ReportScore(long score)
	{
		string leaderboardId = GPGSIds.leaderboard_pjt_tortelio;
		// Both outcomes are only logged with the score; the caller is not told which happened.
		Social.ReportScore(score, leaderboardId, (bool success) => {
			if (success) {
				Debug.Log("Post Score Success! score:"+ score);
			} else {
				Debug.Log ("Post Score Failure! score:"+score);
			}
		});
	}

	//ランキング表示
	public void ShowLeaderboardUI()
	{
		//ランキング表示
		if (Social.localUser.authenticated == false) {
			Social.localUser.Authenticate((success) => {
				if (success) {
					Debug.Log("Authenticate Success!");
					// Opens the named leaderboard through PlayGamesPlatform directly, not
					// Social.ShowLeaderboardUI, which takes no id.
					GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_pjt_tortelio);
				}else {   
					Debug.Log("Authenticate Failure!");
				}
			});
		} else {
			GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_pjt_tortelio);
		}
	}
}
