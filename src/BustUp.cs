/*
 * Plays a bust-up portrait cut-in that slides into view and then shows a charge ring with a
 * percentage readout until the player taps. doStart resets the position and queues, in order, a
 * rise that grows a speech bubble, a short dip, a settle at the target height, and a spring. When
 * the spring finishes it queues a ring task. The normal ring task derives the percentage from the
 * ring's shrinking scale. The lock-on ring task creeps toward a rate given earlier through
 * SetLockonRate. A tap starts EndCore, which clears tasks, stops the ring, clears the rate, fades
 * out and hides the object; isOver turns true only after that.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ダイスロ演出の、ゲージ演出周りを制御クラス
/// </summary>
public class BustUp : SingletonMonoBehaviour <BustUp>
{
	[SerializeField] private ChargeRing    mChargeRing;
	[SerializeField] private UnityFont     mTextCharge;
	[SerializeField] private BustUpAnimator bustUpAnimator;
	
	[SerializeField] private GameObject message;
	
	public SpriteRenderer SpriteRenderer
	{
		get
		{
			// Fetched on first use and cached for later reads.
			return spriteRenderer ?? (spriteRenderer = GetComponent<SpriteRenderer>());
		}
	}
	public Text ChargeText { get { return mTextCharge.Text; } }
	public ChargeRing ChargeRing { get { return mChargeRing; } }

	private       bool      isPlaying = false;
    private       int?      lockonRate;                     // ロックオン演出のロックオン率（0〜100。nullはなし　（＝通常時））
	private       int       mChargePower = 0;

    private SpriteRenderer spriteRenderer;
    /// <summary>
    /// Y positions for the slide-in: the portrait starts at startPosition and comes to rest at
    /// targetPosition.
    /// </summary>
    private float targetPosition = -4f;
    private float startPosition = -25f;
    
	public int ChargePower
	{
		get
		{
			return mChargePower;
		}
		set
		{
			// Skipping an unchanged value avoids rewriting the text on frames where the rounded
			// percentage has not moved.
			if (mChargePower == value)
			{
				return;
			}

			mChargePower = value;

			mTextCharge.SetText(ChargePower + " %");
		}
	}

	// Use this for initialization
	private void Start ()
	{
		Hide();
	}
	
	/// <summary>すべてを非表示にする</summary>
	public void Hide()
	{
		mChargeRing.gameObjectExt.SetActive(false);
		mTextCharge.gameObject.SetActive(false);
		mChargeRing.gameObjectExt.SetActive(false);
		mChargeRing.Stop();
	}
	
	// 表示処理　true:表示が終わった
	bool taskBustup(TaskParam param)
	{
		// When SpringToY toward targetPosition returns true, the ring task for the current mode is
		// queued and this task ends. Lock-on mode is chosen when a rate is set.
		if(
		    gameObjectExt.transformExt.SpringToY(targetPosition,0.05f,0.81f,0.001f)
		){
			if (!lockonRate.HasValue)
			{
				TaskExcutor.AddTask(taskUpdateChargeRing);				
			}
			else
			{
				TaskExcutor.AddTask(taskUpdateChargeRingLockon);				
			}
			return false;
		}
		return true;
	}
	
	private bool taskUpdateChargeRing(TaskParam param)
	{
        // First frame only: restarts the ring, zeroes the readout and shows the text and the ring.
        if(param.mProceedCount == 0)
        {
			mChargeRing.Play();
			ChargePower = 0;

            mTextCharge.gameObject.SetActive(true);
            mChargeRing.gameObjectExt.SetActive(true);
        }

		// The ring animator runs at speed 4 while the ring's scale is above 0.4 and at 16 below
		// it, so the last part of the shrink goes faster.
		if(mChargeRing.gameObjectExt.transform.localScale.x > 0.4f)
		{
			mChargeRing.gameObjectExt.AnimatorSetSpeed(4f);
		}
		else
		{
			mChargeRing.gameObjectExt.AnimatorSetSpeed(16f);
		}
		
		// The charge is how far the ring has shrunk. A scale of 0.25 gives 0.75, which shows red
		// as "75 %".
		float scale = 1 - mChargeRing.gameObjectExt.transform.localScale.x;
        if (scale >= 0.7f)
		{
			mTextCharge.SetColor(Color.red);
		}
		else if (scale >= 0.4f)
		{
			mTextCharge.SetColor(Color.yellow);
		}
		else
		{
			mTextCharge.SetColor(Color.gray);
		}

		// ロックオン率がセットされていたら計算
		if (lockonRate.HasValue)
		{
            int thre = 10;
			// With a rate set, the value stays within 10 points below it. For example, rate 80 and
			// scale 0.5 give (80 − 10 + 5) / 100 = 0.75, which shows as 75 %.
			scale = (lockonRate.Value - thre + 10f * scale) / 100f;
		}

        ChargePower  = Mathf.RoundToInt(scale * 100f);



        if(Util.GetTouch()== TouchInfo.Began)
		{
			// EndCore runs as a coroutine, and returning false ends this task at once.
			base.StartCoroutine(EndCore ());
			
			return false;
		}

        return true;
	}
	
	private bool taskUpdateChargeRingLockon(TaskParam param)
	{
		// 初回
		if(param.mProceedCount == 0)
		{
			mChargeRing.Play();
			mTextCharge.gameObject.SetActive(true);
			mChargeRing.gameObjectExt.SetActive(true);

			// ロックオン時は、ロックオン率設定の1割以下から始める
            ChargePower = lockonRate.Value - 10;
		}

        // 60フレームごとに１パーセント加算し、ロックオン率を超えたら10％減算する
        if (param.mProceedCount % 60 == 0)
        {
            // The count is 0 on the first frame, so the first step happens immediately. For rate
            // 50 the value goes 41 at frame 0 and reaches 50 at frame 540. At frame 600 it becomes
            // 51, which is over the rate, so it drops back to 41 and the cycle repeats.
            ChargePower++;

            // ロックオン率を超えたら減算
            if ( ChargePower > lockonRate.Value)
            {
                ChargePower -= 10;
            }
        }
		
		if(mChargeRing.gameObjectExt.transform.localScale.x > 0.4f)
		{
			mChargeRing.gameObjectExt.AnimatorSetSpeed(4f);
		}
		else
		{
			mChargeRing.gameObjectExt.AnimatorSetSpeed(16f);
		}

		// ストップ条件
		if(Util.GetTouch()== TouchInfo.Began)
		{
			base.StartCoroutine(EndCore ());

			return false;
		}

		// テキストの色
		// 7%以上の時赤
		if (ChargePower % 10 >= 7 || ChargePower % 10 == 0)
		{
			mTextCharge.SetColor(Color.red);
		}
		// 4%以上の時黄色
		else if (ChargePower % 10 >= 4)
		{
			mTextCharge.SetColor(Color.yellow);
		}
		// 3%以下はグレー
		else
		{
			mTextCharge.SetColor(Color.gray);
		}

		return true;
	}

	// バストアップ表示はじめ
	public void doStart()
	{
		isPlaying = true;
        gameObjectExt.SetActive(true);
		
		// The position is reset before the tasks are cleared and re-queued, so a restart during
		// play also begins from the bottom.
		gameObjectExt.transformExt.SetPositionY(startPosition);
		TaskClear();
		TaskExcutor.AddTask(taskMove);
		TaskExcutor.AddTask(taskMove2);
		TaskExcutor.AddTask(taskMoveFinal);
		TaskExcutor.AddTask(taskBustup);
	}

	/// <summary>
	/// Runs for 30 frames. The bubble grows by 0.06 per frame from 0, and the portrait rises (−4 −
	/// (−25) + 2) / 30 = 23/30 per frame. At the end the portrait snaps to targetPosition + 2 and
	/// the bubble is set to 1.8.
	/// </summary>
	private bool taskMove(TaskParam param)
	{
		if (param.mProceedCount == 0)
		{
			//メッセージTransformの設定
			message.SetActive(true);
			message.transform.localScale = new Vector3(0,0,1);
		}

		if (param.mProceedCount >= 30)
		{
			//メッセージの吹き出し
			message.transform.localScale = new Vector3(1.8f, 1.8f, 1);
			// 表示を下から上に
			gameObjectExt.transformExt.SetPositionY(targetPosition + 2);

			return false;
		}

		//吹き出しを広げる
		message.transform.localScale += new Vector3(0.06f,0.06f);
		// 表示を下から上に
		gameObjectExt.transformExt.SetPositionY(transform.position.y + (targetPosition - startPosition + 2) / 30);
		return true;
	}

    /// <summary>
    /// Runs for 10 frames, dropping 0.3 per frame from targetPosition + 2, then snaps to
    /// targetPosition − 1.
    /// </summary>
    private bool taskMove2(TaskParam param)
    {
        if (param.mProceedCount  >= 10)
        {
            // 表示を下から上に
            gameObjectExt.transformExt.SetPositionY(targetPosition -  1f);

            return false;
        }
        // 表示を下から上に
        gameObjectExt.transformExt.SetPositionY(transform.position.y -  0.3f);

        return true;
    }

    /// <summary>
    /// Runs for 5 frames, rising 0.2 per frame, then snaps to targetPosition and hides the bubble.
    /// </summary>
    private bool taskMoveFinal(TaskParam param)
    {
        
        if (param.mProceedCount >= 5)
        {
            message.SetActive(false);
            // 表示を下から上に
            gameObjectExt.transformExt.SetPositionY(targetPosition);

            return false;
        }
        // 表示を下から上に
		gameObjectExt.transformExt.SetPositionY(transform.position.y + 0.2f);

        return true;
    }
    
	/// <summary>バストアップを降ろしながらフェードアウトする</summary>
	private IEnumerator EndCore()
	{
		// Clearing first stops the ring task and any movement, so nothing writes position or text
		// during the fade.
		TaskClear();

		mChargeRing.Stop();

		// Cleared so the next doStart uses the normal mode unless SetLockonRate is called again.
		lockonRate = null;
		
		yield return bustUpAnimator.FadeOut(1.0f);
		
		// Alpha returns to 1 before hiding, so the next show starts opaque.
		bustUpAnimator.Reset();
		isPlaying = false;
		Hide();
        gameObjectExt.SetActive(false);
	}
	
	// ロックオン演出で使用するロックオン率をセット
	public void SetLockonRate(int rate)
	{
		
		// Clamped to 0..100. Lock-on starts at the rate minus 10, so a rate of 5 starts from −5.
		lockonRate = Mathf.Clamp(rate, 0, 100);
	}
	// ロックオン演出のロックオン率がセットされているか、セットされていたら、そのパーセンテージ返す
	// nullはなし
	public int? GetLockonRate()
	{
		return lockonRate;
	}
	
	 /// <summary>
	 /// False from doStart until EndCore has finished the fade.
	 /// </summary>
	 public bool isOver(){
		return !isPlaying;
	}
}
