// Stand-in for Unity's engine (coroutines): Coroutine, yield instructions, resumed once a frame after Update or at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return predicate(); } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		static readonly List<Coroutine> running = new List<Coroutine>();
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal string methodName;
		internal bool done;
		int resumeFrame;
		float resumeTime = -1f;
		bool endOfFrame;
		object waitFor;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName = null)
		{
			if (owner.destroyed || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			owner.coroutines.Add(co);
			running.Add(co);
			co.Advance();
			return co;
		}

		internal void Stop()
		{
			done = true;
			running.Remove(this);
			owner.coroutines.Remove(this);
		}

		void Advance()
		{
			resumeFrame = 0; resumeTime = -1f; endOfFrame = false; waitFor = null;
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); more = false; }
			if (!more || done) { Stop(); return; }
			object y = routine.Current;
			if (y is WaitForSeconds w) resumeTime = Time.time + w.seconds;
			else if (y is WaitForEndOfFrame) endOfFrame = true;
			else if (y is Coroutine c) waitFor = c;
			else if (y is CustomYieldInstruction cy) waitFor = cy;
			else if (y is IEnumerator e) waitFor = Start(owner, e);
			else resumeFrame = Engine.FrameCount + 1;
		}

		bool Ready(bool endPhase)
		{
			if (endOfFrame) return endPhase;
			if (endPhase) return false;
			if (waitFor is Coroutine c) return c.done;
			if (waitFor is CustomYieldInstruction cy) return !cy.keepWaiting;
			if (resumeTime >= 0f) return Time.time >= resumeTime - 1e-4f;
			return Engine.FrameCount >= resumeFrame;
		}

		internal static void ResumeAll(bool endPhase)
		{
			foreach (Coroutine co in running.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.Stop(); continue; }
				if (co.Ready(endPhase)) co.Advance();
			}
		}

		internal static void Reset() { running.Clear(); }
	}
}
