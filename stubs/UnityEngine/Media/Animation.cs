// Stand-in for Unity's engine (UnityEngine.AnimationClip, AnimationCurve, Keyframe, AnimationEvent, WrapMode, Animation, AnimationState): clips of transform curves and events, played plainly.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Legacy animation clips and curves played by the Animation component. On each engine tick,
	/// the playing state's time moves by deltaTime times speed. The clip then samples its transform
	/// curves at the wrapped time and fires the events crossed since the last tick.
	/// </summary>
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		// Hermite between neighbouring keys (keys in time order), held flat outside them.
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (time > b.time) continue;
				float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
				return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent + (3 * s2 - 2 * s3) * b.value + (s3 - s2) * dt * b.inTangent;
			}
			return keys[keys.Length - 1].value;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float slope = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, slope, slope), new Keyframe(timeEnd, valueEnd, slope, slope));
		}

	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public int intParameter;
		public float floatParameter;
		public string stringParameter;
		public Object objectReferenceParameter;
	}

	public class AnimationClip : Object
	{
		class Binding { public string path, property; public int axis; public AnimationCurve curve; }

		public WrapMode wrapMode;
		readonly List<Binding> bindings = new List<Binding>();
		readonly List<AnimationEvent> eventList = new List<AnimationEvent>();

		public AnimationEvent[] events { get { return eventList.ToArray(); } }

		// The last key time of its curves.
		public float length
		{
			get
			{
				float l = 0f;
				foreach (Binding b in bindings)
					if (b.curve.keys.Length > 0) l = Math.Max(l, b.curve.keys[b.curve.keys.Length - 1].time);
				return l;
			}
		}

		// Transform curves only: localPosition, localScale, localEulerAngles (.x/.y/.z, with or without m_ and Raw).
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			string[] p = propertyName.Replace("m_", "").Replace("Raw", "").ToLowerInvariant().Split('.');
			// Any type other than Transform throws here, unlike Unity, whose SetCurve also binds
			// animatable properties of other components.
			if (type != typeof(Transform) || p.Length != 2) throw new NotSupportedException("AnimationClip.SetCurve: " + type.Name + "." + propertyName);
			bindings.Add(new Binding { path = relativePath ?? "", property = p[0], axis = "xyz".IndexOf(p[1]), curve = curve });
		}

		public void AddEvent(AnimationEvent evt) { eventList.Add(evt); }

		bool Loops { get { return (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong) && length > 0f; } }

		internal float WrapTime(double time)
		{
			float l = length;
			if (l <= 0f) return 0f;
			if (!Loops) return (float)Math.Clamp(time, 0.0, l);
			if (wrapMode == WrapMode.Loop) return (float)(time - Math.Floor(time / l) * l);
			double t = time - Math.Floor(time / (2 * l)) * 2 * l;
			return (float)(t > l ? 2 * l - t : t);
		}

		// Puts the curves' values at the given (unwrapped) time into the transforms under root.
		internal void Sample(GameObject root, double time)
		{
			float t = WrapTime(time);
			foreach (Binding b in bindings)
			{
				Transform tr = b.path.Length == 0 ? root.transform : root.transform.Find(b.path);
				if (tr == null) continue;
				float v = b.curve.Evaluate(t);
				if (b.property == "localposition") tr.localPosition = With(tr.localPosition, b.axis, v);
				else if (b.property == "localscale") tr.localScale = With(tr.localScale, b.axis, v);
				else if (b.property == "localeulerangles") tr.localEulerAngles = With(tr.localEulerAngles, b.axis, v);
			}
		}

		static Vector3 With(Vector3 v, int axis, float value)
		{
			if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
			return v;
		}

		// Sends each event whose time (plus whole lengths when looping) lies in [from, to) of the unwrapped time to root's scripts.
		internal void FireEvents(GameObject root, double from, double to)
		{
			double lo = Math.Min(from, to), hi = Math.Max(from, to), l = length;
			foreach (AnimationEvent e in events)
			{
				if (!Loops) { if (e.time >= lo && e.time < hi) Send(root, e); continue; }
				for (double k = Math.Max(0.0, Math.Ceiling((lo - e.time) / l)); e.time + k * l < hi; k++) Send(root, e);
			}
		}

		// The parameter that was set goes with the message; an event with none calls a method without arguments.
		static void Send(GameObject root, AnimationEvent e)
		{
			if (root == null) return;
			// Unity passes the parameter that fits the receiving method. Here the first one set
			// goes, string or object before float before int, so a zero float or int is sent as no
			// argument.
			object arg = e.stringParameter ?? (object)e.objectReferenceParameter;
			if (arg == null && e.floatParameter != 0f) arg = e.floatParameter;
			if (arg == null && e.intParameter != 0) arg = e.intParameter;
			if (arg == null) root.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
			else root.SendMessage(e.functionName, arg, SendMessageOptions.DontRequireReceiver);
		}
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		public float length { get { return clip.length; } }
	}

	// Legacy animation: named clips, one playing at a time.
	public class Animation : Behaviour, IEngineTick
	{
		/// <summary>
		/// Nothing plays until Play is called: this stub has no playAutomatically, so unlike Unity
		/// it never starts this default clip on its own.
		/// </summary>
		public AnimationClip clip;
		List<AnimationClip> clips = new List<AnimationClip>();
		List<string> clipNames = new List<string>();
		[NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[NonSerialized] AnimationState playing;

		public bool isPlaying { get { return playing != null; } }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (states.TryGetValue(name, out s)) return s;
				AnimationClip c = GetClip(name);
				if (c == null) return null;
				return states[name] = new AnimationState { clip = c };
			}
		}

		public AnimationClip GetClip(string name)
		{
			int i = clipNames.IndexOf(name);
			if (i >= 0) return clips[i];
			return clip != null && clip.name == name ? clip : null;
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			playing = s;
			return true;
		}

		// Stopping rewinds every state.
		public void Stop()
		{
			foreach (AnimationState s in states.Values) s.time = 0f;
			playing = null;
		}

		void IEngineTick.EngineTick()
		{
			AnimationState s = playing;
			if (s == null) return;
			double from = s.time;
			s.time += Time.deltaTime * s.speed;
			WrapMode m = s.clip.wrapMode;
			// Once (or no mode set) stops at the end (or at the start when played backwards) and rewinds.
			bool done = m != WrapMode.Loop && m != WrapMode.PingPong && m != WrapMode.ClampForever && (s.speed >= 0f ? s.time >= s.length : s.time <= 0f);
			s.clip.Sample(gameObject, s.time);
			s.clip.FireEvents(gameObject, from, done && s.speed > 0f ? double.MaxValue : s.time);
			if (done && playing == s) { playing = null; s.time = 0f; }
		}
	}
}
