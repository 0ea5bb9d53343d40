// Stands in for UnityEngine.AudioSource and AudioClip without sound: a source keeps its clip,
// volume, mute and whether it plays; a one-shot is recorded as the last one played.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		internal bool playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;

		// The last clip given to PlayOneShot, and how many one-shots were played.
		public AudioClip lastOneShot { get; private set; }
		public int oneShotCount { get; private set; }

		// A clip never ends by itself here: a source plays until Stop or Pause, or until its object
		// is deactivated.
		public bool isPlaying { get { return playing && m_Enabled && Engine.Live(m_GameObject); } }

		public void Play()
		{
			if (clip == null || !m_Enabled || !Engine.Live(m_GameObject)) return;
			playing = true;
		}

		// When the object becomes active, as Unity's playOnAwake does.
		internal void Awoken()
		{
			if (playOnAwake && clip != null && m_Enabled) playing = true;
		}

		public void Stop() { playing = false; }
		public void Pause() { playing = false; }

		public void PlayOneShot(AudioClip clip)
		{
			if (clip == null || !m_Enabled || !Engine.Live(m_GameObject)) return;
			lastOneShot = clip;
			oneShotCount++;
		}

		internal override void AfterClone()
		{
			playing = false;
			lastOneShot = null;
			oneShotCount = 0;
		}
	}
}
