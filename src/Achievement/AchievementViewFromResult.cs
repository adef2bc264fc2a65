/*
 * Variant of the achievement screen opened from the result screen, with the same close flow plus
 * debug logs. Once the interstitial is over it only clears its tasks and destroys itself. It does
 * not call Main's return handler, so control goes back to whatever opened it.
 */
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

namespace Achievement
{
    public class AchievementViewFromResult : AchievementView
    {
        protected override void Close()
        {
            Debug.Log("AchivementViewFromResult close");
            SoundManager.Instance.SEStart(SoundManager.SEID.Push2);
            TaskExcutor.AddTask(taskWaitForeAD, false);
        }

        protected override bool taskWaitForeAD(TaskParam param)
        {
            Debug.Log("AchivementViewFromResult taskWaitForeAD");
            if (param.mProceedCount == 0)
            {
                AdfurikunController.Instance.ShowAdfurikunIntersAd(AdfurikunController.FrequencyType.ReturnAchievementToMain);
            }

            // Unlike the base view, no Main callback runs here.
            if (AdfurikunController.Instance.IsOverAdInters())
            {
                TaskClear();
                gameObjectExt.Destory();
                return false;
            }

            return true;
        }
    }
}
