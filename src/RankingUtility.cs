/*
 * An eagerly created singleton around GooglePlayGameServices. Until Init creates the service,
 * posting and showing do nothing, GetLoginSuccess reports ERROR and getState reports NONE.
 */
using UnityEngine;

public class RankingUtility {

	private GooglePlayGameServices leaderboard;

	#region singltone
	private static RankingUtility _Instance = new RankingUtility();

	public void Init(){
		leaderboard = new GooglePlayGameServices();
	}
	public static RankingUtility Instance
	{
		get {
			return _Instance;
		}
	}
	#endregion

	public void postScore(int score)
	{
		if(leaderboard == null){
			return;
		}
		leaderboard.ReportScore(score);
	}
	
	public RankingLoginState GetLoginSuccess()
	{
		if(leaderboard == null){
			return RankingLoginState.ERROR;
		}
		return leaderboard.isAuthSuccess();
	}


	public void ShowLeaderboard()
	{
		if(leaderboard == null){
			return;
		}
		leaderboard.ShowLeaderboardUI();
	}
	public bool isLeaderboardNULL(){
		if(leaderboard == null){
			return true;
		}
		return false;
	}
	public RankingLoginState getState(){
		if(leaderboard == null){
			return RankingLoginState.NONE;
		}
		return leaderboard.isAuthSuccess();
	} 
}
