// Stand-in for Unity's engine (UnityEngine.Animator, RuntimeAnimatorController, AnimatorStateInfo): named states with clips, switched by Play and by integer parameters, plain.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// The controller asset the host builds: states (the first is the entry state) and transitions on integer parameters.
	public class RuntimeAnimatorController : Object
	{
		internal class Transition { public string from, parameter, to; public int value; }

		internal readonly List<string> states = new List<string>();
		internal readonly List<AnimationClip> clips = new List<AnimationClip>();
		internal readonly List<Transition> transitions = new List<Transition>();

		public AnimationClip[] animationClips { get { return clips.FindAll(c => c != null).ToArray(); } }

		// A state without a clip (null) holds the pose.
		public void AddState(string name, AnimationClip clip) { states.Add(name); clips.Add(clip); }

		// While in state `from` (null: any other state), parameter == value switches to state `to` from its start.
		public void AddTransition(string from, string parameter, int value, string to)
		{
			transitions.Add(new Transition { from = from, parameter = parameter, value = value, to = to });
		}
	}

	public struct AnimatorStateInfo
	{
		// Time in the state over its clip's length: 2.25 is a quarter into the third loop.
		public float normalizedTime { get; internal set; }
	}

	public class Animator : Behaviour, IEngineTick
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;
		[NonSerialized] readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		[NonSerialized] int state = -1;
		[NonSerialized] double time;
		[NonSerialized] bool stopped;

		public void SetInteger(string name, int value) { integers[name] = value; }

		public int GetInteger(string name) { int v; integers.TryGetValue(name, out v); return v; }

		// Switches to the state, from its start unless normalizedTime says otherwise, and resumes after Stop.
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
		{
			int i = runtimeAnimatorController == null ? -1 : runtimeAnimatorController.states.IndexOf(stateName);
			if (i < 0) { Debug.LogWarning("Animator.GotoState: State could not be found: " + stateName); return; }
			state = i;
			stopped = false;
			time = normalizedTime * Length;
		}

		public void Stop() { stopped = true; }

		// Time in seconds into the current state.
		public void SetTime(double time) { this.time = time; }

		public double GetTime() { return time; }

		AnimationClip Clip { get { return state < 0 ? null : runtimeAnimatorController.clips[state]; } }

		float Length { get { return Clip == null ? 0f : Clip.length; } }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			float l = Length;
			return new AnimatorStateInfo { normalizedTime = l > 0f ? (float)(time / l) : 0f };
		}

		void IEngineTick.EngineTick()
		{
			RuntimeAnimatorController c = runtimeAnimatorController;
			if (c == null || c.states.Count == 0 || stopped) return;
			if (state < 0) { state = 0; time = 0.0; }
			foreach (RuntimeAnimatorController.Transition t in c.transitions)
			{
				if ((t.from == null || t.from == c.states[state]) && t.to != c.states[state] && GetInteger(t.parameter) == t.value)
				{
					state = c.states.IndexOf(t.to);
					time = 0.0;
					break;
				}
			}
			double from = time;
			time += Time.deltaTime * speed;
			AnimationClip clip = Clip;
			if (clip == null) return;
			clip.Sample(gameObject, time);
			clip.FireEvents(gameObject, from, time);
		}
	}
}
