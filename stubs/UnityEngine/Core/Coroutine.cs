// Stand-in for Unity's engine (coroutines): Coroutine, resumed once a frame after Update; `yield return null` waits a frame, yielding a Coroutine waits for it.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		static readonly List<Coroutine> running = new List<Coroutine>();
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		int resumeFrame;
		Coroutine waitFor;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (owner.destroyed || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine };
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
			resumeFrame = 0; waitFor = null;
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); more = false; }
			if (!more || done) { Stop(); return; }
			// Any yielded value other than a Coroutine resumes on the next frame here, unlike
			// Unity, which holds a coroutine that yields a WaitForSeconds until that many seconds
			// have passed.
			waitFor = routine.Current as Coroutine;
			resumeFrame = Engine.FrameCount + 1;
		}

		bool Ready() { return waitFor != null ? waitFor.done : Engine.FrameCount >= resumeFrame; }

		internal static void ResumeAll()
		{
			foreach (Coroutine co in running.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.Stop(); continue; }
				if (co.Ready()) co.Advance();
			}
		}

		internal static void Reset() { running.Clear(); }
	}
}
