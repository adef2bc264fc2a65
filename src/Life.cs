/*
 * Tracks a stamina value stored in the save data, refills it by one point every recovery interval
 * while the screen runs, and shows it as a number, a countdown and a scaled gauge. Start first
 * credits the stamina earned since the saved time, then sets the gauge's full width. After that,
 * Update calls UpdateStamina every frame. UpdateStamina reads life and maxlife fresh each time and
 * writes back through the save data when a point is gained.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Life : MonoBehaviourExt {
    private const float recoveryTimePerStamina = 180f; // 3分で1スタミナ回復

    /// <summary>
    /// Counts down from 180 seconds. At zero or below, one point of stamina is gained.
    /// </summary>
    private float restStaminaTime; // 次の回復まで
    private int nowStaminaNum; // 現在のスタミナ値

    [SerializeField]
    private UnityFont mSpriteFontLifeNumber;
    [SerializeField]
    private UnityFont mSpriteFontLifeTimeM;
    [SerializeField]
    private UnityFont mSpriteFontLifeTimeS;
    [SerializeField]
    private Effect_GoGoGo effect_Gogogo;
    [SerializeField]
    private ChargeEffect chargeEffect;

    [SerializeField] 
    private GameObject _gauge_object;

    private GameObjectExt gauge_object;

    private SaveData mUserData = SaveData.Instance;

    /// <summary>
    /// Starts at -1, which no stamina value matches, so the first UpdateStamina call always sets
    /// the effects and the number label.
    /// </summary>
    private float prevStaminaNum = -1;

    private float gauge_width, gauge_range;

    private void Start() {
        restStaminaTime = recoveryTimePerStamina;
        // 最終アクセス時の時間
        setLastAccess(DateTime.Now);

        int init_stamina_num = mUserData.playerData.GetValue("maxlife");
        gauge_object = new GameObjectExt(_gauge_object);
        gauge_width = gauge_object.transform.localScale.x;

        // Per-second gauge step. Multiplying it back by 180 gives width / maxlife per stamina
        // point.
        gauge_range = gauge_width / init_stamina_num / recoveryTimePerStamina;
    }

    private void Update() {
        UpdateStamina();
    }

    /// <summary>
    /// スタミナの更新とゲージの表示
    /// </summary>
    private void UpdateStamina() {
        nowStaminaNum = mUserData.playerData.GetValue("life");
        int now_max_stamina_num = mUserData.playerData.GetValue("maxlife");
        // Only reacts when stamina has changed since the last frame. The effects are hidden at
        // zero stamina and shown otherwise.
        if (prevStaminaNum != nowStaminaNum) {
            if (nowStaminaNum == 0) {
                effect_Gogogo.SetActive1(false);
                chargeEffect.SetActive2(false);
            }
            else {
                effect_Gogogo.SetActive1(true);
                chargeEffect.SetActive2(true);
            }
            prevStaminaNum = nowStaminaNum;

            mSpriteFontLifeNumber.SetText(string.Empty + nowStaminaNum + " " + now_max_stamina_num);
        }

        gauge_range = gauge_width / now_max_stamina_num / recoveryTimePerStamina;
        // Scale works out to nowStaminaNum * gauge_width / maxlife. For example, a width of 300
        // with max 5 and stamina 2 gives 120.
        gauge_object.transformExt.SetLocalScaleX(nowStaminaNum * gauge_range * recoveryTimePerStamina);

        // 満タンならゲージの表示終了
        if (nowStaminaNum >= now_max_stamina_num) {
            mSpriteFontLifeTimeM.SetText("00");
            mSpriteFontLifeTimeS.SetText("00");

            // While stamina is full the timer stays at a full interval, so counting starts from
            // 180 once stamina drops.
            restStaminaTime = recoveryTimePerStamina;
            return;
        }
        restStaminaTime -= Time.deltaTime;

        if (restStaminaTime <= 0) {
            // Saves the time at each recovery point, which is the base setLastAccess measures
            // elapsed time from on the next start.
            mUserData.SaveTime();
            restStaminaTime = recoveryTimePerStamina;

            // プラス値
            nowStaminaNum += 1;
            mUserData.playerData.Add("life", nowStaminaNum);
            mUserData.Save();

            mSpriteFontLifeNumber.SetText(string.Empty + nowStaminaNum + " " + now_max_stamina_num);

            // 満タンならゲージの表示終了
            if (nowStaminaNum >= now_max_stamina_num) {
                mSpriteFontLifeTimeM.SetText("00");
                mSpriteFontLifeTimeS.SetText("00");
                return;
            }
        }
        UpdateTimeText();
    }

    /// <summary>
    /// 残り時間を更新する(`分:秒)
    /// </summary>
    private void UpdateTimeText() {
        // Truncates the float to whole seconds before splitting. For example, 139.7 becomes 139,
        // which shows as 02 and 19.
        int min = (int)restStaminaTime / 60;
        int sec = (int)restStaminaTime % 60;

        mSpriteFontLifeTimeM.SetText(string.Format("{0:D2}", min));
        mSpriteFontLifeTimeS.SetText(string.Format("{0:D2}", sec));
    }

    /// <summary>
    /// 最終アクセスの時刻から現在までのスタミナの増減を計算する
    /// </summary>
    private void setLastAccess(DateTime lastAccess) // lastAccess:最終アクセス時
    {
        // 最終アクセスから現在の時刻まで
        nowStaminaNum = mUserData.playerData.GetValue("life");

        DateTime pastTime = mUserData.GetSaveTime(); // 最終アクセス時

        DateTime now = DateTime.Now; // 現在

        TimeSpan span = now.Subtract(pastTime);
        int totalSec = (int)span.TotalSeconds;

        // Float division, so 400 seconds gives 2.22. It is truncated below to 2 points, with 400 %
        // 180 = 40 seconds of progress carried over.
        float plusStamina = totalSec / recoveryTimePerStamina;
        float resttime = totalSec % recoveryTimePerStamina;

        nowStaminaNum += (int)plusStamina;

        int now_max_stamina_num = mUserData.playerData.GetValue("maxlife");
        // Caps stamina at maxlife. Progress toward the next point is dropped so the timer stays
        // full.
        if (nowStaminaNum > now_max_stamina_num) {
            nowStaminaNum = now_max_stamina_num;
            resttime = 0;
        }

        // Relies on Start having set a full 180 first. With the 40-second example, the countdown
        // resumes at 140.
        restStaminaTime -= resttime;
        mUserData.playerData.Add("life", nowStaminaNum);
        mUserData.SaveTime();
        mUserData.Save();
    }
}
