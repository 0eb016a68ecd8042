// Stand-in for the Unity engine: AudioSource, AudioClip, AudioListener and Animator (values and play records only: no sound, no animation).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public enum AudioDataLoadState
	{
		Unloaded = 0,
		Loading = 1,
		Loaded = 2,
		Failed = 3
	}

	public enum AudioRolloffMode
	{
		Logarithmic = 0,
		Linear = 1,
		Custom = 2
	}

	public class AudioClip : Object
	{
		private int m_Samples;
		private int m_Channels = 1;
		private int m_Frequency = 44100;
		private float[] m_Data;

		// Unity makes clips only through Create or assets; the stand-in also allows new AudioClip() (length 0).
		public AudioClip() { }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			if (channels <= 0) throw new ArgumentException("Number of channels in created clip must be greater than 0.");
			if (frequency <= 0) throw new ArgumentException("Frequency in created clip must be greater than 0.");
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.m_Samples = Math.Max(0, lengthSamples);
			clip.m_Channels = channels;
			clip.m_Frequency = frequency;
			clip.m_Data = new float[clip.m_Samples * channels];
			return clip;
		}

		// Seconds; 0 for a clip with no samples (then a playing source plays until stopped).
		public float length { get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; } }
		public int samples { get { return m_Samples; } }
		public int channels { get { return m_Channels; } }
		public int frequency { get { return m_Frequency; } }
		public AudioDataLoadState loadState { get { return AudioDataLoadState.Loaded; } }
		public bool preloadAudioData { get { return true; } }
		public bool loadInBackground { get { return false; } }

		public bool LoadAudioData() { return true; }
		public bool UnloadAudioData() { return true; }

		public bool GetData(float[] data, int offsetSamples)
		{
			if (m_Data == null) return false;
			int start = offsetSamples * m_Channels;
			for (int i = 0; i < data.Length && start + i < m_Data.Length; i++) data[i] = m_Data[start + i];
			return true;
		}

		public bool SetData(float[] data, int offsetSamples)
		{
			if (m_Data == null) m_Data = new float[m_Samples * m_Channels];
			int start = offsetSamples * m_Channels;
			for (int i = 0; i < data.Length && start + i < m_Data.Length; i++) m_Data[start + i] = data[i];
			return true;
		}
	}

	public class AudioBehaviour : Behaviour { }

	// Playback state follows the clock: a non-looping clip with a length stops playing once its time has
	// passed (unscaled time, divided by the pitch). Play and PlayOneShot calls are recorded for the host and tests.
	public class AudioSource : AudioBehaviour
	{
		[SerializeField] private AudioClip m_AudioClip;
		[SerializeField] private bool m_PlayOnAwake = true;
		[SerializeField] private float m_Volume = 1f;
		[SerializeField] private float m_Pitch = 1f;
		[SerializeField] private bool m_Loop;
		[SerializeField] private bool m_Mute;
		[SerializeField] private int m_Priority = 128;
		[SerializeField] private float m_SpatialBlend;
		[SerializeField] private float m_PanStereo;
		[SerializeField] private float m_MinDistance = 1f;
		[SerializeField] private float m_MaxDistance = 500f;
		[SerializeField] private AudioRolloffMode m_RolloffMode = AudioRolloffMode.Logarithmic;
		[SerializeField] private bool m_BypassEffects;
		[SerializeField] private bool m_IgnoreListenerPause;
		[SerializeField] private bool m_IgnoreListenerVolume;
		[SerializeField] private float m_DopplerLevel = 1f;

		[NonSerialized] private bool m_Playing;
		[NonSerialized] private bool m_Paused;
		[NonSerialized] private float m_StartTime;
		[NonSerialized] private float m_PauseTime;

		// Records (the stand-in's own): how often Play started the source, and every clip given to PlayOneShot.
		[NonSerialized] public int playCount;
		[NonSerialized] public int playOneShotCount;
		[NonSerialized] public List<AudioClip> playedOneShots = new List<AudioClip>();
		[NonSerialized] public List<float> playedOneShotVolumes = new List<float>();

		// Every clip given to PlayClipAtPoint since the start or the last Host.Reset (the stand-in's own record).
		public static readonly List<AudioClip> clipsPlayedAtPoint = new List<AudioClip>();

		static AudioSource()
		{
			Host.onReset += () => clipsPlayedAtPoint.Clear();
		}

		public AudioClip clip { get { return m_AudioClip; } set { m_AudioClip = value; } }
		public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public float pitch { get { return m_Pitch; } set { m_Pitch = Mathf.Clamp(value, -3f, 3f); } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool mute { get { return m_Mute; } set { m_Mute = value; } }
		public int priority { get { return m_Priority; } set { m_Priority = Mathf.Clamp(value, 0, 256); } }
		public float spatialBlend { get { return m_SpatialBlend; } set { m_SpatialBlend = Mathf.Clamp01(value); } }
		public float panStereo { get { return m_PanStereo; } set { m_PanStereo = Mathf.Clamp(value, -1f, 1f); } }
		public float minDistance { get { return m_MinDistance; } set { m_MinDistance = value; } }
		public float maxDistance { get { return m_MaxDistance; } set { m_MaxDistance = value; } }
		public AudioRolloffMode rolloffMode { get { return m_RolloffMode; } set { m_RolloffMode = value; } }
		public bool bypassEffects { get { return m_BypassEffects; } set { m_BypassEffects = value; } }
		public bool ignoreListenerPause { get { return m_IgnoreListenerPause; } set { m_IgnoreListenerPause = value; } }
		public bool ignoreListenerVolume { get { return m_IgnoreListenerVolume; } set { m_IgnoreListenerVolume = value; } }
		public float dopplerLevel { get { return m_DopplerLevel; } set { m_DopplerLevel = value; } }
		public float spread { get; set; }

		private float Now { get { return Time.unscaledTime; } }

		private float Duration {
			get {
				if (m_AudioClip == null) return 0f;
				float p = Math.Abs(m_Pitch);
				return p > 0f ? m_AudioClip.length / p : 0f;
			}
		}

		private bool Finished {
			get {
				if (m_Loop || m_AudioClip == null) return false;
				float duration = Duration;
				if (duration <= 0f) return false;
				float elapsed = (m_Paused ? m_PauseTime : Now) - m_StartTime;
				return elapsed >= duration;
			}
		}

		public bool isPlaying {
			get {
				if (!m_Playing || m_Paused) return false;
				if (!isActiveAndEnabled) return false;
				if (Finished) {
					m_Playing = false;
					return false;
				}
				return true;
			}
		}

		// Seconds into the clip.
		public float time {
			get {
				if (!m_Playing) return 0f;
				float elapsed = ((m_Paused ? m_PauseTime : Now) - m_StartTime) * Math.Abs(m_Pitch);
				float len = m_AudioClip != null ? m_AudioClip.length : 0f;
				if (len > 0f) elapsed = m_Loop ? elapsed % len : Math.Min(elapsed, len);
				return elapsed;
			}
			set {
				float p = Math.Abs(m_Pitch);
				m_StartTime = (m_Paused ? m_PauseTime : Now) - (p > 0f ? value / p : 0f);
			}
		}

		public int timeSamples {
			get { return m_AudioClip != null ? (int)(time * m_AudioClip.frequency) : 0; }
			set { if (m_AudioClip != null && m_AudioClip.frequency > 0) time = (float)value / m_AudioClip.frequency; }
		}

		private bool CanPlay()
		{
			if (!isActiveAndEnabled) {
				Debug.LogWarning("Can not play a disabled audio source");
				return false;
			}
			return true;
		}

		public void Play()
		{
			if (!CanPlay()) return;
			m_Playing = true;
			m_Paused = false;
			m_StartTime = Now;
			playCount++;
		}

		public void Play(ulong delay) { Play(); }

		public void PlayDelayed(float delay)
		{
			if (!CanPlay()) return;
			m_Playing = true;
			m_Paused = false;
			m_StartTime = Now + Math.Max(0f, delay);
			playCount++;
		}

		public void PlayScheduled(double time) { Play(); }

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
		}

		public void Pause()
		{
			if (m_Playing && !m_Paused) {
				m_Paused = true;
				m_PauseTime = Now;
			}
		}

		public void UnPause()
		{
			if (m_Paused) {
				m_StartTime += Now - m_PauseTime;
				m_Paused = false;
			}
		}

		// A one-shot plays over whatever the source plays; it does not change isPlaying or clip.
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null) {
				Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
				return;
			}
			if (!CanPlay()) return;
			playOneShotCount++;
			playedOneShots.Add(clip);
			playedOneShotVolumes.Add(volumeScale);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip != null) clipsPlayedAtPoint.Add(clip);
		}

		public void GetOutputData(float[] samples, int channel) { Array.Clear(samples, 0, samples.Length); }
		public void GetSpectrumData(float[] samples, int channel, int window) { Array.Clear(samples, 0, samples.Length); }
	}

	public class AudioListener : AudioBehaviour
	{
		private static float s_Volume = 1f;

		static AudioListener()
		{
			Host.onReset += () => { s_Volume = 1f; pause = false; };
		}

		public static float volume { get { return s_Volume; } set { s_Volume = Mathf.Clamp01(value); } }
		public static bool pause { get; set; }

		public static void GetOutputData(float[] samples, int channel) { Array.Clear(samples, 0, samples.Length); }
		public static void GetSpectrumData(float[] samples, int channel, int window) { Array.Clear(samples, 0, samples.Length); }
	}

	public class RuntimeAnimatorController : Object
	{
		public RuntimeAnimatorController() { }
	}

	public enum AnimatorUpdateMode
	{
		Normal = 0,
		AnimatePhysics = 1,
		UnscaledTime = 2
	}

	public enum AnimatorCullingMode
	{
		AlwaysAnimate = 0,
		CullUpdateTransforms = 1,
		CullCompletely = 2
	}

	public enum AnimatorControllerParameterType
	{
		Float = 1,
		Int = 3,
		Bool = 4,
		Trigger = 9
	}

	public struct AnimatorStateInfo
	{
		internal int m_Name;
		internal int m_Path;
		internal int m_FullPath;
		internal float m_NormalizedTime;
		internal float m_Length;
		internal float m_Speed;
		internal int m_Tag;
		internal bool m_Loop;

		public bool IsName(string name)
		{
			int hash = Animator.StringToHash(name);
			return hash == m_FullPath || hash == m_Name || hash == m_Path;
		}

		public int fullPathHash { get { return m_FullPath; } }
		[Obsolete("Use AnimatorStateInfo.fullPathHash instead.")]
		public int nameHash { get { return m_Path; } }
		public int shortNameHash { get { return m_Name; } }
		public float normalizedTime { get { return m_NormalizedTime; } }
		public float length { get { return m_Length; } }
		public float speed { get { return m_Speed; } }
		public float speedMultiplier { get { return 1f; } }
		public int tagHash { get { return m_Tag; } }
		public bool IsTag(string tag) { return Animator.StringToHash(tag) == m_Tag; }
		public bool loop { get { return m_Loop; } }
	}

	// Keeps the parameters and the state last played per layer; no clips run. Triggers stay set until
	// ResetTrigger (nothing consumes them).
	public class Animator : Behaviour
	{
		[SerializeField] private RuntimeAnimatorController m_Controller;
		[SerializeField] private bool m_ApplyRootMotion;
		[SerializeField] private AnimatorUpdateMode m_UpdateMode = AnimatorUpdateMode.Normal;
		[SerializeField] private AnimatorCullingMode m_CullingMode = AnimatorCullingMode.AlwaysAnimate;

		private readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
		private readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
		private readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
		private readonly HashSet<int> m_Triggers = new HashSet<int>();
		private readonly Dictionary<int, string> m_Names = new Dictionary<int, string>();
		private readonly Dictionary<int, string> m_CurrentStates = new Dictionary<int, string>();
		private readonly Dictionary<int, float> m_LayerWeights = new Dictionary<int, float>();

		public RuntimeAnimatorController runtimeAnimatorController { get { return m_Controller; } set { m_Controller = value; } }
		public bool applyRootMotion { get { return m_ApplyRootMotion; } set { m_ApplyRootMotion = value; } }
		public AnimatorUpdateMode updateMode { get { return m_UpdateMode; } set { m_UpdateMode = value; } }
		public AnimatorCullingMode cullingMode { get { return m_CullingMode; } set { m_CullingMode = value; } }
		public float speed { get; set; } = 1f;
		public bool isInitialized { get { return true; } }
		public bool hasBoundPlayables { get { return m_Controller != null; } }
		public int layerCount { get { return Math.Max(1, m_LayerWeights.Count); } }
		public bool keepAnimatorControllerStateOnDisable { get; set; }
		public bool fireEvents { get; set; } = true;
		public int parameterCount { get { return m_Floats.Count + m_Ints.Count + m_Bools.Count + m_Triggers.Count; } }

		// CRC-32 of the name, as Unity hashes animator names.
		public static int StringToHash(string name)
		{
			if (name == null) return 0;
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in Encoding.UTF8.GetBytes(name)) {
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			return unchecked((int)(crc ^ 0xFFFFFFFFu));
		}

		private int Id(string name)
		{
			int id = StringToHash(name);
			m_Names[id] = name;
			return id;
		}

		public void SetFloat(string name, float value) { SetFloat(Id(name), value); }
		public void SetFloat(int id, float value) { m_Floats[id] = value; }
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
		public void SetFloat(int id, float value, float dampTime, float deltaTime) { SetFloat(id, value); }
		public float GetFloat(string name) { return GetFloat(Id(name)); }
		public float GetFloat(int id) { float v; return m_Floats.TryGetValue(id, out v) ? v : 0f; }

		public void SetInteger(string name, int value) { SetInteger(Id(name), value); }
		public void SetInteger(int id, int value) { m_Ints[id] = value; }
		public int GetInteger(string name) { return GetInteger(Id(name)); }
		public int GetInteger(int id) { int v; return m_Ints.TryGetValue(id, out v) ? v : 0; }

		public void SetBool(string name, bool value) { SetBool(Id(name), value); }
		public void SetBool(int id, bool value) { m_Bools[id] = value; }
		public bool GetBool(string name) { return GetBool(Id(name)); }
		public bool GetBool(int id) { bool v; return m_Bools.TryGetValue(id, out v) ? v : m_Triggers.Contains(id); }

		public void SetTrigger(string name) { SetTrigger(Id(name)); }
		public void SetTrigger(int id) { m_Triggers.Add(id); }
		public void ResetTrigger(string name) { ResetTrigger(Id(name)); }
		public void ResetTrigger(int id) { m_Triggers.Remove(id); }

		// Whether a trigger is set (the stand-in's own, for tests).
		public bool IsTriggerSet(string name) { return m_Triggers.Contains(StringToHash(name)); }

		public bool IsParameterControlledByCurve(string name) { return false; }

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			m_CurrentStates[layer < 0 ? 0 : layer] = stateName;
			m_Names[StringToHash(stateName)] = stateName;
		}

		public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }

		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			string name;
			if (!m_Names.TryGetValue(stateNameHash, out name)) name = "#" + stateNameHash;
			m_CurrentStates[layer < 0 ? 0 : layer] = name;
		}

		public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = float.NegativeInfinity) { Play(stateName, layer, 0f); }
		public void CrossFade(string stateName, float normalizedTransitionDuration) { Play(stateName, -1, 0f); }
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) { Play(stateName, layer, 0f); }
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset) { Play(stateName, layer, normalizedTimeOffset); }
		public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) { Play(stateName, -1, 0f); }
		public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer) { Play(stateName, layer, 0f); }

		// The state last played on a layer (null when nothing was played).
		public string GetCurrentStateName(int layerIndex)
		{
			string s;
			return m_CurrentStates.TryGetValue(layerIndex, out s) ? s : null;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info = new AnimatorStateInfo();
			string s = GetCurrentStateName(layerIndex);
			if (s != null) {
				info.m_Name = StringToHash(s);
				info.m_Path = info.m_Name;
				info.m_FullPath = StringToHash(GetLayerName(layerIndex) + "." + s);
			}
			info.m_Length = 1f;
			info.m_Speed = speed;
			return info;
		}

		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
		public bool IsInTransition(int layerIndex) { return false; }

		public string GetLayerName(int layerIndex) { return layerIndex == 0 ? "Base Layer" : "Layer " + layerIndex; }
		public int GetLayerIndex(string layerName) { return layerName == "Base Layer" ? 0 : -1; }
		public float GetLayerWeight(int layerIndex) { float w; return m_LayerWeights.TryGetValue(layerIndex, out w) ? w : (layerIndex == 0 ? 1f : 0f); }
		public void SetLayerWeight(int layerIndex, float weight) { m_LayerWeights[layerIndex] = weight; }

		// Puts the parameters back to their defaults and forgets the played states.
		public void Rebind()
		{
			m_Floats.Clear();
			m_Ints.Clear();
			m_Bools.Clear();
			m_Triggers.Clear();
			m_CurrentStates.Clear();
		}

		public void StopPlayback() { }
		public void StartPlayback() { }
	}
}
