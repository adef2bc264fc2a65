/*
 * Title screen: wires the start, review and reset buttons, switches to the title music and logs
 * the screen view. Start loads the main scene, and review opens the store page in the browser.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TitleScene : MonoBehaviour {
	//NextSceneのゲームオブジェクトをアタッチ
	[SerializeField]
	private Button nextSceneButton;
	[SerializeField]
	private Button reviewButton;
	[SerializeField]
	private Button resetButton;

	// Use this for initialization
	void Start () {
		SaveData save = SaveData.Instance;
		nextSceneButton.onClick.AddListener(OnNextSceneButtonClick);
		reviewButton.onClick.AddListener(OnReviewButtonClick);
		resetButton.onClick.AddListener(OnResetButtonClick);
		SoundManager.Instance.BGMChange( SoundManager.BGMID.Title );

		//analytics
		GoogleAnalyticsAgent.Instance.LogScreen(GoogleAnalyticsAgent.LogScreenType.Title);
	}

	// Update is called once per frame
	void Update () {
	}

	private void OnNextSceneButtonClick(){
		SoundManager.Instance.SEStart( SoundManager.SEID.voice03 );
		SceneManager.LoadScene ("main");
	}

	private void OnReviewButtonClick(){
		SoundManager.Instance.SEStart( SoundManager.SEID.Push1 );
		URLManager.Open( "https://play.google.com/store/apps/details?id=jp.tortelio.gekioko&hl=ja" );
	}

	private void OnResetButtonClick(){
		// All PlayerPrefs are wiped first, so what remains is the data written by Init and Save
		// and the NewGameFlg of 0 that is set afterwards.
		PlayerPrefs.DeleteAll ();
		SaveData save = SaveData.Instance;
		save.Init ();
		save.Save ();
		PlayerPrefs.SetInt ("NewGameFlg", 0);
	}
}
