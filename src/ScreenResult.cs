/*
 * Result screen. SetDestoryEnemys destroys the defeated enemies, clears the list and queues
 * taskViewResult. The first pass of taskViewResult adds the round's score to the saved totals and,
 * outside the editor, posts it to the ranking. ShowSkillResult records the skill earned for a
 * power percentage and shows its info view, whose Closed event clears the tasks. isOver reports
 * whether the task executor has finished.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class ScreenResult : MonoBehaviourExt {
	
	[SerializeField] private SkillInfoView skillInfoViewPrefab;	

	private RankingUtility mRanking;
    BannerManagerScript mBannerManager;

    private SaveData mUserData = SaveData.Instance;


    private int mCurrentScore = 0;
	private SkillSchemaContainer skillSchemaContainer;

	private void Awake()
    {
        base.Awake();
		skillSchemaContainer = new SkillSchemaContainer();
		// Google Analytics
		GoogleAnalyticsAgent.Instance.LogScreen(GoogleAnalyticsAgent.LogScreenType.Result);
		mRanking = RankingUtility.Instance;
    }

    public void SetScore(int score)
    {
        // Must be set before taskViewResult's first pass, because that pass reads mCurrentScore.
        mCurrentScore = score;
		
    }

    private void UpdateDataSaveData()
    {
        int currentScore = mUserData.playerData.GetValue("score", 0);
        // score accumulates across rounds: a stored 500 plus a round of 120 is saved as 620.
        mUserData.playerData.Add("score", currentScore + mCurrentScore);

        int hScore = mUserData.playerData.GetValue("highscore", 0);
        // Only a strictly higher score replaces highscore and plays the two effects; a tie leaves
        // it unchanged.
        if (hScore < mCurrentScore)
        {
            SoundManager.Instance.SEStart(SoundManager.SEID.HighScore);
            SoundManager.Instance.SEStart(SoundManager.SEID.voice05);
            mUserData.playerData.Add("highscore", mCurrentScore);            
        }
		mUserData.Save();
    }

	private bool taskViewResult(TaskParam param)
	{
		if (param.mProceedCount == 0)
		{
			UpdateDataSaveData();
			if (!Application.isEditor)
				mRanking.postScore(mCurrentScore);
		}
		
		return true;
		
	}

	public bool isOver()
	{
		if (TaskExcutor == null)
			return false;
		return isTaskEnd();
	}
	/// <summary>
	/// 破壊したアイテムを渡す処理
	/// </summary>
	/// <param name="destroiedEnemy">Destroied enemy.</param>
	public void SetDestoryEnemys( ArrayList destroiedEnemy) 
	{
		TaskClear();
		destroiedEnemy.ForEach((item) =>
		                       {
			Enemy enemy =(Enemy) item;
			enemy.Destory();
		});
		Enemy.isReraCharActive = false;
		destroiedEnemy.Clear();
        TaskExcutor.AddTask(taskViewResult);
	}
	/// <summary>
	/// 超電撃表示の処理
	/// </summary>
	/// <param name="powerPercentage">Power percentage.</param>
	public void ShowSkillResult(int powerPercentage)
	{

		skillSchemaContainer = new SkillSchemaContainer();
		if (!skillSchemaContainer.ContainsKey(powerPercentage))
			return;
		SkillSchema schema = skillSchemaContainer.GetSchema(powerPercentage);
		int skillCount = 0;
		// A skill seen for the first time gets a 0 entry and the retrieval event; when that makes
		// the count equal the number of schemas, completion is logged too.
		if(!mUserData.skillData.TryGetValue( schema.Index ,out skillCount))
		{
			mUserData.skillData.Add( schema.Index  ,0);
			// Google Analytics（SkillRetrieved）
			GoogleAnalyticsAgent.Instance.LogSkillRetrieved(schema);
			if (mUserData.skillData.Count == skillSchemaContainer.Count())
			{
				// Google Analytics（SkillCompleted）
				GoogleAnalyticsAgent.Instance.LogSkillCompleted();
			}
		}
		// The increment runs in both cases, so a first acquisition ends at 1.
		mUserData.skillData[schema.Index]++;
		mUserData.Save ();
    	ShowSkillInfoView(schema);
	}
	public void onClickReturnGame()
	{
		TaskClear();
	}
	

	private void ShowSkillInfoView(SkillSchema schema)
	{
		SkillInfoView view = Instantiate(skillInfoViewPrefab).Initialize(schema, onCatalog: true, score: mCurrentScore);
		// Parenting under the child Canvas with worldPositionStays false keeps the view's local
		// layout.
		view.transform.SetParent(GetComponentInChildren<Canvas>().transform, false);
		view.Closed += onClickReturnGame;
		view.YouTubeOpened += () => GoogleAnalyticsAgent.Instance.LogEvent("動画","リザルト",schema.SkillName,1);
	}
}
