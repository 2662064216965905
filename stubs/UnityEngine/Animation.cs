// Stand-in for Unity's Animation, AnimationState, AnimationClip, WrapMode and PlayMode, written for this project from
// their callers; plain, does the work the scripts rely on. There is no skinning: a clip is a name and a length, and
// a state is a clock that advances with time and speed. The host gives each object its clips (AddClip).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

	public enum PlayMode { StopSameLayer }

	public class AnimationClip : Object
	{
		public float length;

		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AnimationState
	{
		public string name;
		public float length;
		public float speed = 1f;
		public float time;
		public WrapMode wrapMode;
		public AnimationClip clip;
		// Playing.
		public bool enabled;
		// Until this game time a clip faded out by CrossFade can come back where it was.
		internal float fadeEnd = -1f;

		public float normalizedTime
		{
			get { return length > 0 ? time / length : 0f; }
			set { time = value * length; }
		}

		internal AnimationState Copy()
		{
			return (AnimationState)MemberwiseClone();
		}
	}

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		public AnimationClip clip;
		private List<AnimationState> states = new List<AnimationState>();
		private int lastFrame = -2;

		// Host side: a clip the scene gave this object.
		public AnimationState AddClip(string name, float length, WrapMode wrap = WrapMode.Default)
		{
			AnimationState state = this[name];
			if (state == null)
			{
				state = new AnimationState();
				states.Add(state);
			}
			state.name = name;
			state.length = length;
			state.wrapMode = wrap;
			state.clip = new AnimationClip(name, length);
			return state;
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState state in states)
					if (state.name == name) return state;
				return null;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState state in states)
					if (state.enabled) return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.enabled;
		}

		// Without a name: `clip` if set, else the first clip added.
		public bool Play()
		{
			if (clip != null) return Play(clip.name);
			return states.Count > 0 && Play(states[0].name);
		}

		// Every clip is on one layer, so both modes stop the others. A clip already playing goes on from where it is.
		public bool Play(string name, PlayMode mode = PlayMode.StopSameLayer)
		{
			return Start(name, -1f);
		}

		// The others stop; a clip that CrossFade is still fading out comes back where it was.
		private bool Start(string name, float fadeLength)
		{
			AnimationState state = this[name];
			if (state == null) return false;
			foreach (AnimationState other in states)
			{
				if (other == state) continue;
				if (fadeLength < 0) Halt(other);
				else if (other.enabled)
				{
					other.fadeEnd = Time.time + fadeLength;
					other.enabled = false;
				}
			}
			if (!state.enabled)
			{
				if (Time.time > state.fadeEnd) state.time = 0f;
				state.enabled = true;
			}
			return true;
		}

		// Switches at once, with no blending; the clips faded out keep their time for fadeLength.
		public void CrossFade(string name, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
		{
			Start(name, fadeLength);
		}

		public void Stop()
		{
			foreach (AnimationState state in states) Halt(state);
		}

		private static void Halt(AnimationState state)
		{
			state.enabled = false;
			state.time = 0f;
			state.fadeEnd = -1f;
		}

		private WrapMode WrapOf(AnimationState state)
		{
			if (state.wrapMode != WrapMode.Default) return state.wrapMode;
			if (wrapMode != WrapMode.Default) return wrapMode;
			return WrapMode.Once;
		}

		internal override void HostCloned(Component original)
		{
			lastFrame = -2;
			states = new List<AnimationState>();
			foreach (AnimationState state in ((Animation)original).states) states.Add(state.Copy());
		}

		// When the object starts running (its first frame, or again after being inactive or disabled) with nothing
		// playing, the default clip starts, as the scene's "play automatically" did.
		internal override void HostFrame(float dt)
		{
			if (!enabled) return;
			bool fresh = lastFrame != Time.frameCount - 1;
			lastFrame = Time.frameCount;
			if (fresh && !isPlaying)
			{
				Play();
				return;
			}
			foreach (AnimationState state in states)
			{
				if (!state.enabled) continue;
				state.time += dt * state.speed;
				switch (WrapOf(state))
				{
					case WrapMode.Loop:
					case WrapMode.PingPong:
						if (state.length > 0f) state.time %= state.length;
						else state.time = 0f;
						break;
					case WrapMode.ClampForever:
						if (state.time > state.length) state.time = state.length;
						break;
					default:
						if (state.time >= state.length) Halt(state);
						break;
				}
			}
		}
	}
}
