// Stand-in for Unity's engine (UnityEngine.AudioClip, AudioSource, AudioListener): no sound out; a source plays for its clip's length in game time.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	public class AudioSource : Behaviour, IEngineTick
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		[NonSerialized] bool playing;
		[NonSerialized] float position;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = clip != null;
			position = 0f;
			if (playing) Console.WriteLine("[Sound] play " + clip.name);
		}

		public void Stop() { playing = false; }

		// The clip runs at |pitch| seconds per second of game time; a looping one starts over at its end.
		void IEngineTick.EngineTick()
		{
			if (!playing) return;
			if (clip == null) { playing = false; return; }
			position += Time.deltaTime * Math.Abs(pitch);
			if (position < clip.length) return;
			if (loop && clip.length > 0f) position %= clip.length;
			else playing = false;
		}

		// A source stops when its object or itself is disabled.
		void OnDisable() { playing = false; }
	}

	public class AudioListener : Behaviour { }
}
