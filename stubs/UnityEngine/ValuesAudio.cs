// Stand-in for the Unity engine: AudioSource, AudioClip, AudioListener and Animator (values and play records only: no sound, no animation).
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	// Clips have no length here: a source plays until stopped. Play and PlayOneShot calls are recorded.
	public class AudioSource : Behaviour
	{
		[SerializeField] private AudioClip m_AudioClip;
		[SerializeField] private bool m_Loop;

		[System.NonSerialized] private bool m_Playing;

		// Records (the stand-in's own): how often Play started the source, and every clip given to PlayOneShot.
		[System.NonSerialized] public int playCount;
		[System.NonSerialized] public List<AudioClip> playedOneShots = new List<AudioClip>();
		public int playOneShotCount { get { return playedOneShots.Count; } }

		public AudioClip clip { get { return m_AudioClip; } set { m_AudioClip = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool isPlaying { get { return m_Playing && isActiveAndEnabled; } }

		public void Play()
		{
			if (!isActiveAndEnabled) return;
			m_Playing = true;
			playCount++;
		}

		public void Stop() { m_Playing = false; }

		// A one-shot plays over whatever the source plays; it does not change isPlaying or clip.
		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null && isActiveAndEnabled) playedOneShots.Add(clip);
		}
	}

	public class AudioListener : Behaviour { }

	// Keeps the parameters; no clips run.
	public class Animator : Behaviour
	{
		private readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { m_Bools[name] = value; }
		public bool GetBool(string name) { bool v; return m_Bools.TryGetValue(name, out v) && v; }
	}
}
