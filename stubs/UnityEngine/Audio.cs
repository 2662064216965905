// Stand-in for Unity's AudioSource and AudioClip, written for this project from their callers; plain, does the work
// the scripts rely on. Nothing is heard: what plays is printed through Host.Print, and each sound keeps the source
// busy (isPlaying) for its clip's length.
using System.Globalization;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		private bool playing;
		private float time;
		private float oneShotLeft;

		// True while the clip from Play has time left (or loops) or a one-shot is still sounding.
		public bool isPlaying
		{
			get { return (playing && clip != null && (loop || time < clip.length)) || oneShotLeft > 0f; }
		}

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			time = 0f;
			Print(clip, volume, loop);
		}

		public void Stop()
		{
			playing = false;
			time = 0f;
			oneShotLeft = 0f;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip == null) return;
			if (clip.length > oneShotLeft) oneShotLeft = clip.length;
			Print(clip, volume, false);
		}

		private void Print(AudioClip sound, float vol, bool looping)
		{
			Host.Print("[audio] " + gameObject.name + ": " + sound.name + " vol " + vol.ToString("0.00", CultureInfo.InvariantCulture) + (looping ? " loop" : ""));
		}

		internal override void HostCloned(Component original)
		{
			playing = false;
			time = 0f;
			oneShotLeft = 0f;
		}

		internal override void HostFrame(float dt)
		{
			if (playing)
			{
				time += dt;
				if (!loop && (clip == null || time >= clip.length)) playing = false;
			}
			if (oneShotLeft > 0f) oneShotLeft -= dt;
		}
	}
}
