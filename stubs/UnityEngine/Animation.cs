// Stand-in for UnityEngine.Animation: named states with a length; Play and CrossFade make one play for that length.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

	public class AnimationState
	{
		public string name;
		public float length = 1f;
		public float speed = 1f;
		public float time;
		public bool enabled;
		internal float startedAt = -1f;
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState current;
		public WrapMode wrapMode;

		/// <summary>Adds a named state of that length, as the imported clip would.</summary>
		public AnimationState AddState(string name, float length)
		{
			AnimationState s = new AnimationState { name = name, length = length };
			states[name] = s;
			return s;
		}

		public AnimationState this[string name] { get { states.TryGetValue(name, out AnimationState s); return s; } }

		public bool isPlaying { get { return current != null && (wrapMode == WrapMode.Loop || Time.time < current.startedAt + current.length / Mathf.Max(0.01f, Mathf.Abs(current.speed))); } }

		public bool IsPlaying(string name) { return isPlaying && current.name == name; }

		public bool Play() { return current != null && Play(current.name); }

		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			current = s;
			s.enabled = true;
			s.startedAt = Time.time;
			return true;
		}

		public void CrossFade(string name) { Play(name); }

		public void CrossFade(string name, float fadeLength) { Play(name); }

		public void Stop() { current = null; }

		public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
	}
}
