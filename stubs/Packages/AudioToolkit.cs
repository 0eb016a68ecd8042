// Stand-in for the audio toolkit package (AudioController, SingletonMonoBehaviour): keeps what plays and the category volumes; no sound is made.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A MonoBehaviour singleton: the live instance of T, set in Awake or found in the scene.</summary>
public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	static SingletonMonoBehaviour()
	{
		Host.onReset += () => instance = null;
	}

	/// <summary>The live instance, or null when there is none.</summary>
	public static T Instance
	{
		get
		{
			if (instance == null)
				instance = UnityEngine.Object.FindObjectOfType<T>();
			return instance;
		}
	}

	public static bool DoesInstanceExist()
	{
		return Instance != null;
	}

	protected virtual void Awake()
	{
		if (instance == null)
			instance = this as T;
	}
}

/// <summary>
/// Plays sounds and music by name. The static calls act on the live instance and do nothing
/// without one. Nothing is printed: what plays is kept in playedSounds, currentMusic and
/// playedMusic, volumes per category in categoryVolumes (1 when never set).
/// </summary>
public class AudioController : SingletonMonoBehaviour<AudioController>
{
	/// <summary>Every sound played by Play, in order.</summary>
	public List<string> playedSounds { get; } = new List<string>();
	/// <summary>Every music started by PlayMusic, in order.</summary>
	public List<string> playedMusic { get; } = new List<string>();
	/// <summary>The music playing now, null when none.</summary>
	public string currentMusic { get; private set; }
	public Dictionary<string, float> categoryVolumes { get; } = new Dictionary<string, float>();

	// Sound name -> the frame it was last played in.
	readonly Dictionary<string, int> lastPlayedFrame = new Dictionary<string, int>();

	public static void Play(string audioID)
	{
		AudioController controller = Instance;
		if (controller == null || audioID == null)
			return;
		controller.playedSounds.Add(audioID);
		controller.lastPlayedFrame[audioID] = Time.frameCount;
	}

	public static void PlayMusic(string audioID)
	{
		AudioController controller = Instance;
		if (controller == null || audioID == null)
			return;
		controller.currentMusic = audioID;
		controller.playedMusic.Add(audioID);
	}

	public static void StopMusic()
	{
		AudioController controller = Instance;
		if (controller == null)
			return;
		controller.currentMusic = null;
	}

	/// <summary>True for the current music, and for a sound played this frame or the one before.</summary>
	public static bool IsPlaying(string audioID)
	{
		AudioController controller = Instance;
		if (controller == null || audioID == null)
			return false;
		if (audioID == controller.currentMusic)
			return true;
		int frame;
		return controller.lastPlayedFrame.TryGetValue(audioID, out frame) && Time.frameCount - frame <= 1;
	}

	public static void SetCategoryVolume(string name, float volume)
	{
		AudioController controller = Instance;
		if (controller == null || name == null)
			return;
		controller.categoryVolumes[name] = volume;
	}

	/// <summary>The category's volume: 1 when never set or when there is no controller.</summary>
	public static float GetCategoryVolume(string name)
	{
		AudioController controller = Instance;
		float volume;
		if (controller == null || name == null || !controller.categoryVolumes.TryGetValue(name, out volume))
			return 1f;
		return volume;
	}
}
