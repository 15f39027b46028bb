// Stand-in for UnityEngine.Animation: named clips with a length and events; Play and CrossFade make a state play on
// its layer for its length (or on, as its wrap mode says), and the engine fires the clip's events as the time passes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

	public enum PlayMode { StopSameLayer, StopAll }

	public enum QueueMode { CompleteOthers, PlayNow }

	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
	}

	public struct Keyframe
	{
		public float time, value;

		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>A curve through its keys; keys made with time and value have flat tangents, so it eases between them.</summary>
	public class AnimationCurve
	{
		readonly Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
				{
					float t = (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
					return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * t * t * (3f - 2f * t);
				}
			return keys[keys.Length - 1].value;
		}
	}

	/// <summary>An imported clip, shared by every instance of its model, as Unity's assets are.</summary>
	public class AnimationClip : Object
	{
		public float length = 1f;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public int layer;
		public WrapMode wrapMode;
		public bool enabled;
		internal float startedAt = -1f, tickedAt = -1f;

		public float length { get { return clip.length; } }

		public void AddMixingTransform(Transform mix) { }
	}

	public class Animation : Behaviour, IEnumerable
	{
		public List<AnimationClip> clips = new List<AnimationClip>();
		public WrapMode wrapMode;
		[NonSerialized] Dictionary<string, AnimationState> stateTable;

		/// <summary>Adds a clip of that name and length, as the imported model holds it.</summary>
		public void AddState(string name, float length) { clips.Add(new AnimationClip { name = name, length = length }); }

		Dictionary<string, AnimationState> States
		{
			get
			{
				if (stateTable == null) stateTable = clips.ToDictionary(c => c.name, c => new AnimationState { name = c.name, clip = c });
				return stateTable;
			}
		}

		public AnimationState this[string name] { get { States.TryGetValue(name, out AnimationState s); return s; } }

		WrapMode Wrap(AnimationState s) { return s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode; }

		bool Playing(AnimationState s)
		{
			if (!s.enabled) return false;
			WrapMode w = Wrap(s);
			return w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever || Time.time < s.startedAt + s.length / Mathf.Max(0.01f, Mathf.Abs(s.speed));
		}

		public bool isPlaying { get { return States.Values.Any(Playing); } }

		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && Playing(s); }

		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }

		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState o in States.Values)
				if (mode == PlayMode.StopAll || o.layer == s.layer) o.enabled = false;
			s.enabled = true;
			s.startedAt = s.tickedAt = Time.time;
			return true;
		}

		public void CrossFade(string name) { Play(name); }

		public void CrossFade(string name, float fadeLength) { Play(name); }

		public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name, mode); }

		public void CrossFadeQueued(string name, float fadeLength, QueueMode queue) { Play(name); }

		/// <summary>Mixes a clip in with the others at a weight: it plays on beside them.</summary>
		public void Blend(string name, float targetWeight, float fadeLength)
		{
			AnimationState s = this[name];
			if (s == null || s.enabled) return;
			s.enabled = true;
			s.startedAt = s.tickedAt = Time.time;
		}

		public void Stop() { foreach (AnimationState s in States.Values) s.enabled = false; }

		/// <summary>Sends the events of the playing clips whose time has come since the last frame.</summary>
		internal void Tick()
		{
			foreach (AnimationState s in States.Values.ToList())
			{
				if (!Playing(s)) continue;
				float from = s.tickedAt - s.startedAt, to = Time.time - s.startedAt, len = s.length / Mathf.Max(0.01f, Mathf.Abs(s.speed));
				s.tickedAt = Time.time;
				bool loops = Wrap(s) == WrapMode.Loop || Wrap(s) == WrapMode.PingPong;
				foreach (AnimationEvent e in s.clip.events.ToList())
					for (int k = loops ? Mathf.FloorToInt(from / len) : 0; k <= (loops ? Mathf.FloorToInt(to / len) : 0); k++)
					{
						float at = k * len + e.time;
						if (at > from && at <= to) Engine.Send(gameObject, e.functionName, e.stringParameter, e.stringParameter != null, SendMessageOptions.RequireReceiver);
					}
			}
		}

		public IEnumerator GetEnumerator() { return States.Values.GetEnumerator(); }
	}
}
