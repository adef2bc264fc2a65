/*
 * Wraps Unity's Social API for leaderboards. The constructor starts sign-in, and its callback
 * stores the result in a state field that callers poll with isAuthSuccess. ShowLeaderboardUI signs
 * in first when needed, and ReportScore posts to one fixed leaderboard id.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

//ここはいじるのNGな
public class AppleGameCenter {

	private RankingLoginState mbState;

	public AppleGameCenter()
	{
		Debug.Log ("ユーザー認証");
		// Stays NONE until ProcessAuthentication runs, so early isAuthSuccess calls see NONE, not
		// failure.
		mbState = RankingLoginState.NONE;
		Social.localUser.Authenticate(ProcessAuthentication);
	}

	// ユーザー認証の完了時に呼ばれるコールバック
	void ProcessAuthentication(bool success)
	{
		if (success) {
			Debug.Log("Authenticated, checking achievements");            
			mbState = RankingLoginState.OK;
		} else {
			Debug.Log("Failed to authenticate");
			mbState = RankingLoginState.ERROR;
		}
	}
	
	public RankingLoginState isAuthSuccess()
	{
		return mbState;
	}

	//ランキング表示
	public void ShowLeaderboardUI()
	{
		if (Social.localUser.authenticated == false) {
			// The leaderboard opens only if this retry succeeds; a failure is only logged.
			Social.localUser.Authenticate((success) => {
				if (success) {
					Debug.Log("Authenticate Success!");
					Social.ShowLeaderboardUI();
				}else {   
					Debug.Log("Authenticate Failure!");
				}
			});
		} else {
			Social.ShowLeaderboardUI();
		}
	}

	//スコア報告
	public void ReportScore(long score)
	{
		string leaderboard = "GAMECENTER_LEADERBOARD_ID_PLACEHOLDER";
		Debug.Log("スコア " + score + " を次の Leaderboard に報告します。" + leaderboard);
		// The result is only logged; the caller gets no success signal.
		Social.ReportScore(score, leaderboard, (bool success) => 
	    {
			Debug.Log(success ? "スコア報告は成功しました" : "スコア報告は失敗しました");
		});
	}

}
