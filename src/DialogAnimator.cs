/*
 * Pops a dialog in when it is created, scaling with DOTween from 0.5 up to 1.1 in 0.1 s and then
 * settling to 1 in 0.06 s.
 */
using DG.Tweening;
using UnityEngine;

public class DialogAnimator : MonoBehaviour {

	void Awake()
	{
		// 小さくしてから
		transform.localScale = Vector3.one * 0.5f;
			
		// 1.1倍まで拡大し
		transform.DOScale(Vector3.one * 1.1f, 0.1f)
			.SetEase(Ease.InOutSine)
			.OnComplete(() =>
				// 1.0倍まで戻ってくる
				transform.DOScale(Vector3.one, 0.06f).SetEase(Ease.InOutSine)
		);
	}
}
