// Stand-in for DOTween (DG.Tweening): DOScale tweens a transform's localScale over game time with an ease, then runs OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { OutQuad, InOutSine }

	public delegate void TweenCallback();

	public abstract class Tween
	{
		internal float duration;
		internal float elapsed;
		internal bool started;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal UnityEngine.Object target;

		internal abstract void Begin();
		internal abstract void Apply(float easedT);

		internal static float Evaluate(Ease ease, float t)
		{
			switch (ease) {
			case Ease.InOutSine: return (float)(1.0 - Math.Cos(Math.PI * t)) / 2f;
			default: return t * (2f - t);
			}
		}
	}

	public abstract class Tweener : Tween { }

	class ScaleTweener : Tweener
	{
		readonly Transform transform;
		readonly Vector3 endValue;
		Vector3 startValue;

		internal ScaleTweener(Transform transform, Vector3 endValue, float duration)
		{
			this.transform = transform;
			this.endValue = endValue;
			this.duration = duration;
			target = transform;
		}

		// As in DOTween, the start value is taken when the tween first runs, not when it is made.
		internal override void Begin() { startValue = transform.localScale; }

		internal override void Apply(float easedT)
		{
			transform.localScale = startValue + (endValue - startValue) * easedT;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			var tween = new ScaleTweener(target, endValue, duration);
			TweenRunner.Add(tween);
			return tween;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}

	/// <summary>
	/// Advances the running tweens once a frame by Time.deltaTime. Lives on a hidden object that
	/// survives scene loads, made on first use.
	/// </summary>
	class TweenRunner : MonoBehaviour
	{
		static TweenRunner instance;
		static readonly List<Tween> tweens = new List<Tween>();

		internal static void Add(Tween tween)
		{
			if (instance == null) {
				var go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				instance = go.AddComponent<TweenRunner>();
			}
			tweens.Add(tween);
		}

		void Update()
		{
			foreach (var tween in tweens.ToArray()) {
				// A tween whose target was destroyed stops without completing.
				if (tween.target == null) {
					tweens.Remove(tween);
					continue;
				}
				if (!tween.started) {
					tween.started = true;
					tween.Begin();
				}
				tween.elapsed += Time.deltaTime;
				float t = tween.duration <= 0f ? 1f : Math.Min(1f, tween.elapsed / tween.duration);
				tween.Apply(Tween.Evaluate(tween.ease, t));
				if (t >= 1f) {
					tweens.Remove(tween);
					if (tween.onComplete != null) tween.onComplete();
				}
			}
		}
	}
}
