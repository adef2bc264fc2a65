/*
 * Fades the bust-up portrait, its charge text and the charge ring together by writing the same
 * alpha to all three. FadeOut runs a coroutine that lowers alpha linearly over the given seconds,
 * and Reset sets it back to 1.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// バストアップ画像のアニメーションを管理するクラス
/// </summary>
public class BustUpAnimator : MonoBehaviour
{
	[SerializeField] private BustUp bustUp;

	/// <summary>アニメーション中かどうかのフラグ</summary>
	public bool IsAnimating
	{
		get;
		private set;
	}

	/// <summary>フェードアウトしながら縮小するアニメーション</summary>
	/// <param name="durationSeconds">アニメーション時間（秒）</param>
	public Coroutine FadeOut(float durationSeconds)
	{
		return StartCoroutine (FadeOutCore (durationSeconds));
	}

	private IEnumerator FadeOutCore(float durationSeconds)
	{
		// A fade requested while another runs ends at once, so a caller yielding on it does not
		// wait for the first fade.
		if (IsAnimating)
		{
			yield break;
		}

		IsAnimating = true;

		float timer = 0f;
		while (timer < durationSeconds)
		{
			var deltaTime = Time.deltaTime;
            // With a duration of 1 second and timer 0.25, alpha is 0.75. A duration of 0 skips the
            // loop and goes straight to 0.
            var alpha = Mathf.Clamp01(1f - timer / durationSeconds);
			SetAlpha(alpha);

			timer += deltaTime;

			yield return null;
		}

		// The last frame inside the loop can stop above 0, so alpha is set to 0 exactly here.
		SetAlpha(0f);
		
		IsAnimating = false;
	}

	public void Reset()
	{
		SetAlpha(1f);
	}

	private void SetAlpha(float alpha)
	{
		var bustupColor = bustUp.SpriteRenderer.color;
		bustupColor.a = alpha;
		bustUp.SpriteRenderer.color = bustupColor;

		var chargeColor = bustUp.ChargeText.color;
		chargeColor.a = alpha;
		bustUp.ChargeText.color = chargeColor;

		var chargeRingColor = bustUp.ChargeRing.SpriteRenderer.color;
		chargeRingColor.a = alpha;
		bustUp.ChargeRing.SpriteRenderer.color = chargeRingColor;
	}
}
