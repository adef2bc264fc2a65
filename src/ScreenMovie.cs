using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rewarded-video screen that grants three lives; it never destroys itself and waits for its owner.
/// </summary>
public class ScreenMovie : MonoBehaviour {
	[SerializeField] private Button backButton;					// 閉じるボタン
	[SerializeField] private Button movieButton;                //ムービー再生ボタン
	[SerializeField] private Item.ItemResultDialog itemResultDialogPrefab;
	private RewardVideoManagerScript mRewardVideo;
	private bool isOver;
	// Use this for initialization
	void Start () {
		backButton.onClick.AddListener (Close);
		movieButton.onClick.AddListener(MovieStart);
		//ムービーを流すobjectを所得
		mRewardVideo=GameObject.Find("AdFullyVideo").GetComponent<RewardVideoManagerScript>();
	}
	
	// Update is called once per frame
	void Update () {
		

	}

	/// <summary>
	/// ムービーを流す事に成功したら終わるタスク
	/// </summary>
	/// <returns></returns>
	bool taskPlayVideo()
	{
		//ムービーを再生する
		if (mRewardVideo.IsValidRewardVideo()) {

			// Music is halted before the video so it does not play over the ad; callbackVideo
			// restarts it.
			SoundManager.Instance.Stop();
			mRewardVideo.PlayRewardVideo(callbackVideo);
			// Returns false on both branches, so a caller cannot tell a started video from one
			// that was not ready.
			return false;
		} else {
			return false;
		}

	}

	/// <summary>
	/// 再生が終わった時に呼ばれる関数
	/// </summary>
	/// <param name="arg0"></param>
	/// <param name="arg1"></param>
    private void callbackVideo(bool arg0,string arg1)
    {
		// Runs whatever arg0 and arg1 hold, so the three lives are granted without checking the
		// reward result.
		Item.ItemResultDialog dialog = Instantiate(itemResultDialogPrefab).Initialize(
			"ライフが3回復したぞ！");
		// Closing the dialog only sets isOver; the owner polls IsOver and then calls Destory.
		dialog.Closed += Close;
		Main.Instance.addPlayerLife(3);
		SoundManager.Instance.Play();
	}

	/// <summary>
	/// 閉じる
	/// </summary>
	private void Close()
	{
		SoundManager.Instance.SEStart(SoundManager.SEID.Push2);
		isOver = true;
	}
	/// <summary>
	/// ムービーの再生
	/// </summary>
	private void MovieStart()
	{
		SoundManager.Instance.SEStart(SoundManager.SEID.Push1);
		taskPlayVideo();
	}
	/// <summary>
	///終了しているかどうか
	/// </summary>
	/// <returns></returns>
    public bool IsOver()
	{
		// Turns true once, from the back button or from closing the reward dialog, and is never
		// reset.
		return isOver;
	}
	/// <summary>
	/// 自分を消す
	/// </summary>
	public void Destory()
	{
		Destroy(gameObject);
	}
}
