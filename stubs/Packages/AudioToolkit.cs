// Stand-in for the audio toolkit package (AudioController, SingletonMonoBehaviour): keeps what plays and the category volumes; no sound is made.
using System.Collections.Generic;
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	static SingletonMonoBehaviour()
	{
		Host.onReset += () => instance = null;
	}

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

// The static calls act on the live instance and do nothing without one.
public class AudioController : SingletonMonoBehaviour<AudioController>
{
	string currentMusic;
	readonly Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();
	// Sound name -> the frame it was last played in.
	readonly Dictionary<string, int> lastPlayedFrame = new Dictionary<string, int>();

	public static void Play(string audioID)
	{
		AudioController controller = Instance;
		if (controller == null || audioID == null)
			return;
		controller.lastPlayedFrame[audioID] = Time.frameCount;
	}

	public static void PlayMusic(string audioID)
	{
		AudioController controller = Instance;
		if (controller == null || audioID == null)
			return;
		controller.currentMusic = audioID;
	}

	// True for the current music, and for a sound played this frame or the one before.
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

	// 1 when never set or when there is no controller.
	public static float GetCategoryVolume(string name)
	{
		AudioController controller = Instance;
		float volume;
		if (controller == null || name == null || !controller.categoryVolumes.TryGetValue(name, out volume))
			return 1f;
		return volume;
	}
}
