// Stands in for UnityEngine.Animation and AnimationState: named states (any name gives one), each
// clip one second long; a playing state's normalizedTime advances by deltaTime * speed each frame
// and keeps going past 1 (clips act as looping) until another state is played or Stop is called.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationState
	{
		internal bool playing;

		internal AnimationState() { }

		public float speed { get; set; } = 1f;
		public float normalizedTime { get; set; }

		internal AnimationState Copy()
		{
			AnimationState s = new AnimationState();
			s.speed = speed;
			s.normalizedTime = normalizedTime;
			s.playing = playing;
			return s;
		}
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s;
			return states.TryGetValue(name, out s) && s.playing;
		}

		// Starts the state from its beginning unless it is already playing; the others stop.
		public bool Play(string animation)
		{
			AnimationState target = this[animation];
			foreach (AnimationState s in states.Values)
				if (!ReferenceEquals(s, target)) s.playing = false;
			if (!target.playing) {
				target.playing = true;
				target.normalizedTime = 0f;
			}
			return true;
		}

		// No blending here: a cross-fade switches at once, like Play.
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public void Rewind(string name) { this[name].normalizedTime = 0f; }

		// Stops every state and rewinds it.
		public void Stop()
		{
			foreach (AnimationState s in states.Values) {
				s.playing = false;
				s.normalizedTime = 0f;
			}
		}

		internal void Advance(float deltaTime)
		{
			if (!m_Enabled || destroyed || !Engine.Live(m_GameObject)) return;
			foreach (AnimationState s in states.Values)
				if (s.playing) s.normalizedTime += deltaTime * s.speed;
		}

		internal override void AfterClone()
		{
			Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> kv in states) copy[kv.Key] = kv.Value.Copy();
			states = copy;
		}
	}
}
