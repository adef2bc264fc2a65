/*
 * Shows the achievement screen. On start it plays the achievement BGM, builds the item and skill
 * pages from freshly created schema containers checked against save data, switches the tab view
 * and fills the score texts. The back button plays a sound and queues a task. That task requests
 * an interstitial ad on its first run, then polls until the ad is over, hands control back to Main
 * and destroys this object. Awake loads the title scene instead when no SoundManager exists.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Achievement
{
    public class AchievementView : MonoBehaviourExt
    {
        [SerializeField] TabView tabView;
        [SerializeField] Button backButton;
        [SerializeField] Text highScoreText;
        [SerializeField] Text totalScoreText;
        
        AchievementSchemaContainer achievementContainer;
        SkillSchemaContainer skillContainer;

        void Awake()
        {
            // Returning here skips base.Awake and the screen log when no SoundManager exists; the
            // title scene is loaded instead, and the disabled component skips Start and Update.
            if(SoundManager.Instance == null) { SceneManager.LoadScene("title"); enabled = false; return ;}
            base.Awake();
            GoogleAnalyticsAgent.Instance.LogScreen(GoogleAnalyticsAgent.LogScreenType.Achievement);
        }
        
        // Use this for initialization
        void Start()
        {
            SoundManager.Instance.BGMChange(SoundManager.BGMID.Achievement);
            Initialize();
            backButton.onClick.AddListener(Close);
        }

        // Update is called once per frame
        protected new void Update()
        {
            base.Update();
        }

        void Initialize()
        {
            achievementContainer = new AchievementSchemaContainer();
            skillContainer = new SkillSchemaContainer();
            InitializeItemView();
            InitializeSkillView();
            tabView.SwichView(true);
            RefreshScores();
        }

        void InitializeItemView()
        {
            // One entry per container pair, in container order: schemas whose AchievementId has no
            // positive count in achievementData become null, so the item page receives every
            // achievement with nulls in place of those not earned.
            var items = achievementContainer.Select(x =>
            {
                int count = 0;
                if (SaveData.Instance.achievementData.TryGetValue(x.Value.AchievementId, out count)
                    && count > 0)
                {
                    return x.Value;
                }
                else
                {
                    return null;
                }
            });

            tabView.ItemPageView.Initialize(items);
        }

        void InitializeSkillView()
        {
            var skills = skillContainer.Select(x =>
            {
                int count = 0;
                // Skills are looked up by the container key rather than by a field of the schema.
                if (SaveData.Instance.skillData.TryGetValue(x.Key, out count)
                    && count > 0)
                {
                    return x.Value;
                }
                else
                {
                    return null;
                }
            });

            tabView.SkillPageView.Initialize(skills);
        }

        void RefreshScores()
        {
            var playerState = SaveData.Instance.playerData;

            int totalScore = playerState.GetValue("score", 0);
            int highScore = playerState.GetValue("highscore", 0);

            highScoreText.text = highScore.ToString();
            // Totals of 1,000,000,000 or more are capped for display, e.g. 1234567890 shows as
            // 999999999.
            totalScoreText.text = (totalScore >= 1000000000) ? "999999999" : totalScore.ToString();
        }

        protected virtual void Close()
        {
            SoundManager.Instance.SEStart(SoundManager.SEID.Push2);
            // Close does not tear down the screen itself; the queued task does so once the ad is
            // over.
            TaskExcutor.AddTask(taskWaitForeAD, false);
        }

        /// <summary>
        /// mProceedCount is 0 only on the first run, so the ad is requested once and later runs
        /// only poll IsOverAdInters; it returns true while waiting and false after teardown.
        /// </summary>
        protected virtual bool taskWaitForeAD(TaskParam param)
        {
            if (param.mProceedCount == 0)
            {
                AdfurikunController.Instance.ShowAdfurikunIntersAd(AdfurikunController.FrequencyType.ReturnAchievementToMain);
            }

            if (AdfurikunController.Instance.IsOverAdInters())
            {
                // Main is notified before the tasks are cleared and the object is destroyed.
                Main.Instance.onClickReturnGameFromAchievementMain();
                TaskClear();
                gameObjectExt.Destory();
                return false;
            }

            return true;
        }
    }
}
