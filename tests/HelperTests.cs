// Tests of the shared helpers the jobs rest on: the colour step, world scale, the animation end event, the observable and the digit font.
using System;
using System.Linq;
using PseudoRx;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
	public class HelperTests
	{
		/// <summary>
		/// Counts the AnimationEventFunction message that the animation end event sends to its
		/// object.
		/// </summary>
		class EndCounter : MonoBehaviour
		{
			public int calls;
			void AnimationEventFunction() { calls++; }
		}

		[Fact]
		public void LinearColorStopsOnTheTargetWhenTheGapIsNoMultipleOfTheSpeed()
		{
			Color target = new Color(0.55f, 0f, 0f, 0f), color = new Color(0f, 0f, 0f, 0f);
			int steps = 0;
			while (!Util.LinearColor(ref target, ref color, 0.1f) && steps < 100) steps++;
			Assert.Equal(6, steps);
			Assert.Equal(0.55f, color.r, 4);
		}

		[Fact]
		public void SetScaleWithThreeFloatsGivesTheWantedWorldScaleAsTheVectorOverloadDoes()
		{
			Play.Start("Achievement");
			var parent = new GameObject("Parent");
			parent.transform.localScale = new Vector3(2f, 2f, 2f);
			var child = new GameObject("Child");
			child.transform.SetParent(parent.transform, false);
			// The parent's scale is 2, so a world scale of 3 needs a local scale of 1.5; the
			// three-float SetScale must work in world terms.
			new TransformExt(child.transform).SetScale(3f, 3f, 3f);
			Assert.Equal(new Vector3(3f, 3f, 3f), child.transform.lossyScale);
		}

		[Fact]
		public void StartAnimationPutsOneEndEventOnTheClipHoweverOftenItStarts()
		{
			Play.Start("Achievement");
			var go = new GameObject("Anim", typeof(Animation), typeof(EndCounter));
			var clip = new AnimationClip { name = "pop" };
			clip.SetCurve("", typeof(Transform), "localScale.x", AnimationCurve.Linear(0f, 1f, 0.5f, 2f));
			go.GetComponent<Animation>().clip = clip;
			var ext = new GameObjectExt(go);
			// The clip is started twice. Only one end event may be put on it, or the counter would
			// read 2 once the clip ends within the 60 frames.
			ext.StartAnimation("pop", false);
			ext.StartAnimation("pop", false);
			Play.Frames(60);
			Assert.Equal(1, go.GetComponent<EndCounter>().calls);
		}

		[Fact]
		public void ACallersNextHandlerStillGetsTheValueWhenTheCoroutineHelperRunsTheObservable()
		{
			Play.Start("Achievement");
			int got = 0;
			var subject = new Subject<int>(observer => observer.OnNext(5));
			// The Do handler is registered before StartCoroutine subscribes, and it must still
			// receive the 5 the subject emits.
			subject.Do(x => got = x);
			subject.StartCoroutine<int, Exception>(new GameObject("Runner", typeof(EndCounter)).GetComponent<EndCounter>());
			Assert.Equal(5, got);
		}

		[Fact]
		public void SpriteFontScalesEachCharacterByXAndY()
		{
			Play.Start("Achievement");
			Engine.RegisterPrefab("Prefabs/TestFont", () => new GameObject("Char", typeof(SpriteRenderer), typeof(SpriteChar)));
			var font = new SpriteFont("TestFont");
			font.SetText("12");
			// Each of the two character objects gets x and y from the call, with z left at 1.
			font.SetLocalScale(2f, 3f);
			Assert.Equal(2, font.gameObjectExt.transform.Cast<Transform>().Count());
			Assert.All(font.gameObjectExt.transform.Cast<Transform>(), t => Assert.Equal(new Vector3(2f, 3f, 1f), t.localScale));
		}
	}
}
