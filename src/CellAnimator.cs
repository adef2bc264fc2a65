/*
 * Pops a cell in when it is created, scaling from 0.5 up to 1.2 in 0.1 s and then back to 1 in
 * 0.04 s with DOTween.
 */
using DG.Tweening;
using UnityEngine;

public class CellAnimator : MonoBehaviour
{
	void Awake()
	{
		// 小さくしてから
		transform.localScale = Vector3.one * 0.5f;
		// Awake runs before ButtonAnimatior's Start, so this fixes its restore scale at 1 before
		// it could capture the temporary 0.5.
		transform.GetComponent<ButtonAnimatior>().Set();	// 1.2で固定のため
			
		// 1.2倍まで拡大し
		transform.DOScale(Vector3.one * 1.2f, 0.1f)
			.SetEase(Ease.InOutSine)
			.OnComplete(() =>
				// 1.0倍まで戻ってくる
				transform.DOScale(Vector3.one, 0.04f).SetEase(Ease.InOutSine)
		);
	}
}
