/*
 * Option screen. Awake wires the sound toggle, the return button and two buttons that open policy
 * pages, and it logs the screen to Google Analytics. The sound toggle switches the main camera's
 * AudioListener and SoundManager together. Returning clears tasks; outside the editor it first
 * waits through an interstitial ad in a task, and then ReturnGame destroys the screen and tells
 * Main.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ScreenOptionController : MonoBehaviourExt {
	[SerializeField] private ToggleButton soundToggle;			// サウンドボタン
	[SerializeField] private Button returnButton;				// 戻るボタン
	[SerializeField] private Button kiyakuButton;               // 規約ボタン
	[SerializeField] private Button ppButton;					//　プライバシーポリシーボタン

	/// <value>有効にするならtrue．</value>
	private bool EnableSound {
		// Both accessors go through FindAudioListener, so they throw InvalidOperationException
		// when there is no main camera or when it has no AudioListener.
		get { return FindAudioListener().enabled; }
		set { FindAudioListener().enabled = value; }
	}

    Main main;
	/// <summary>
	/// 初期化処理
	/// </summary>
    private void Awake()
    {
        base.Awake();
        main = GameObject.Find("Manager").gameObject.GetComponent<Main>();
        soundToggle.onValueChanged.AddListener(OnSoundToggleValueChanged);
		// A stored "Sound" of 0 means sound on, and GetInt also returns 0 when the key is missing;
		// SoundManager.Play(bool) writes the same encoding.
		soundToggle.Value = PlayerPrefs.GetInt("Sound") == 0 ? true : false;
        returnButton.onClick.AddListener(OnReturnButtonClicked);
        kiyakuButton.onClick.AddListener(OnKiyakuButtonClicked);
        ppButton.onClick.AddListener(OnPpButtonClicked);
        GoogleAnalyticsAgent.Instance.LogScreen(GoogleAnalyticsAgent.LogScreenType.Option);
    }


	/// <summary>
	/// サウンドボタン押下時処理
	/// </summary>
	private void OnSoundToggleValueChanged()
	{
		EnableSound = soundToggle.Value;

		// Play(bool) also saves the choice to PlayerPrefs, so the setting persists.
		SoundManager.Instance.Play(soundToggle.Value);
		SoundManager.Instance.SEStart(SoundManager.SEID.Push1);
	}

	/// <summary>
	/// 戻るボタン
	/// </summary>
	private void OnReturnButtonClicked()
	{
		SoundManager.Instance.SEStart(SoundManager.SEID.Push2);
		TaskClear();
		// In the editor the ad is skipped and the game returns at once.
		if(Application.isEditor) ReturnGame();
		else TaskExcutor.AddTask(taskWaitForeAD);
	}


	private void OnKiyakuButtonClicked()
    {
		SoundManager.Instance.SEStart(SoundManager.SEID.Push1);
		URLManager.Open("http://www.policy-host.example/policy/hajime/policy.html");
    }

    private void OnPpButtonClicked()
    {
        SoundManager.Instance.SEStart(SoundManager.SEID.Push1);
		URLManager.Open("http://www.policy-host.example/policy/hajime/pp.htm");
    }
	/// <summary>
	/// 広告がおわてるまで
	/// </summary>
	/// <param name="param"></param>
	/// <returns></returns>
	private bool taskWaitForeAD(TaskParam param)
	{
		// 広告表示
		if (param.mProceedCount == 0)
		{
			// The interstitial is requested only on the task's first pass (mProceedCount 0); later
			// passes only check whether it has finished.
			AdfurikunController.Instance.ShowAdfurikunIntersAd(AdfurikunController.FrequencyType.ReturnOptionToMain);
		}

		// 広告の表示が終わったら，ゲームへ
		if (AdfurikunController.Instance.IsOverAdInters())
		{
			ReturnGame();
			return false;
		}
		// Returns true while the ad is still showing, and false once ReturnGame has run.
		return true;
	}



	
	/// <summary>
	/// メインアプリオーディオリスナーを探して返す
	/// </summary>
	/// <returns>AudioListener</returns>
	private AudioListener FindAudioListener()
	{
		Camera camera = GameObjectExt.GetMainCamera();
		if(camera == null) {
			throw new InvalidOperationException("Main camera not found.");
		}
		AudioListener audioListener = camera.GetComponent<AudioListener>();
			if(audioListener == null) {
			throw new InvalidOperationException("AudioListener not found.");
		}
		return audioListener;
	}

	/// <summary>
	/// ゲームに戻る
	/// </summary>
	private void ReturnGame()
	{
		TaskClear();
		gameObjectExt.Destory();
		main.onClickReturnGameFromOptionMain();
	}
}
