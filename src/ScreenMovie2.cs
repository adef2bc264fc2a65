/*
 * Reward-video screen. When a video is ready, the play button stops the BGM and plays the video
 * from the AdFullyVideo object. The video callback refills the player's life, reports the end to
 * Main and shows a result dialog. Closing, either directly or from that dialog, returns Main to
 * the game and destroys this screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenMovie2 : MonoBehaviour
{
	[SerializeField] private Button backButton;					// 閉じるボタン
	[SerializeField] private Button movieButton;                //ムービー再生ボタン
	[SerializeField] private Item.ItemResultDialog itemResultDialogPrefab;
	private RewardVideoManagerScript mRewardVideo;

	// Use this for initialization
	void Start()
	{
		backButton.onClick.AddListener(Close);
		movieButton.onClick.AddListener(MovieStart);
		//ムービーを流すobjectを所得
		mRewardVideo = GameObject.Find("AdFullyVideo").GetComponent<RewardVideoManagerScript>();
	}

	// Update is called once per frame
	void Update()
	{


	}

	/// <summary>
	/// ムービーを流す事に成功したら終わるタスク
	/// </summary>
	/// <returns></returns>
	bool taskPlayVideo()
	{
		//ムービーを再生する
		if (mRewardVideo.IsValidRewardVideo())
		{
			
			SoundManager.Instance.Stop();
			// callbackVideo runs when playback ends; it ignores both of its arguments, so the life
			// refill does not depend on them.
			mRewardVideo.PlayRewardVideo(callbackVideo);
			return false;
		}
		else
		{
			return false;
		}

	}

	/// <summary>
	/// 再生が終わった時に呼ばれる関数
	/// </summary>
	/// <param name="arg0"></param>
	/// <param name="arg1"></param>
	private void callbackVideo(bool arg0, string arg1)
	{
		SoundManager.Instance.SEStart(SoundManager.SEID.voice05);
		Item.ItemResultDialog dialog = Instantiate(itemResultDialogPrefab).Initialize(
			"ライフが全回復したぞ！！\n" +
			"もっと実験してPV数稼ぐぜ！！");
		dialog.Closed += Close;
		Main.Instance.addPlayerLife(100);
		Main.Instance.LifeMovieEnd();
		// BGM restarts only when sound is on, because SoundManager.Play returns early otherwise.
		SoundManager.Instance.Play();
	}
	
	/// <summary>
	/// 閉じる
	/// </summary>
	private void Close()
	{
		SoundManager.Instance.SEStart(SoundManager.SEID.Push2);
		// Main is told to return to the game before this object is destroyed.
		Main.Instance.onClickReturnGameFromLifeMovie();
		Destory();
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
	/// 自分を消す
	/// </summary>
	public void Destory()
	{
		Destroy(gameObject);
	}
}
