// Stand-in for Unity's engine (UnityEngine.ParticleSystem): no particles; a played system runs for its duration, then is stopped.
using System;

namespace UnityEngine
{
	public class ParticleSystem : Component, IEngineTick
	{
		// Seconds a Play lasts (Unity's main.duration; 5 s by default as there).
		public float duration = 5f;
		[NonSerialized] bool playing;
		[NonSerialized] float elapsed;

		public bool isStopped { get { return !playing; } }

		public void Play() { playing = true; elapsed = 0f; }

		public void Stop() { playing = false; }

		void IEngineTick.EngineTick()
		{
			if (playing && (elapsed += Time.deltaTime) >= duration) playing = false;
		}
	}
}
