// Stand-in for the Unity engine: Application, RuntimePlatform, SystemLanguage and PlayerPrefs (a JSON file).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		OSXWebPlayer = 3,
		OSXDashboardPlayer = 4,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		PS3 = 9,
		XBOX360 = 10,
		Android = 11,
		NaCl = 12,
		LinuxPlayer = 13,
		FlashPlayer = 15,
		LinuxEditor = 16,
		WebGLPlayer = 17,
		WSAPlayerX86 = 18,
		WSAPlayerX64 = 19,
		WSAPlayerARM = 20,
		PSP2 = 24,
		PS4 = 25,
		XboxOne = 27,
		tvOS = 31,
		Switch = 32
	}

	public enum SystemLanguage
	{
		Afrikaans = 0,
		Arabic = 1,
		Basque = 2,
		Belarusian = 3,
		Bulgarian = 4,
		Catalan = 5,
		Chinese = 6,
		Czech = 7,
		Danish = 8,
		Dutch = 9,
		English = 10,
		Estonian = 11,
		Faroese = 12,
		Finnish = 13,
		French = 14,
		German = 15,
		Greek = 16,
		Hebrew = 17,
		Hungarian = 18,
		Hugarian = 18,
		Icelandic = 19,
		Indonesian = 20,
		Italian = 21,
		Japanese = 22,
		Korean = 23,
		Latvian = 24,
		Lithuanian = 25,
		Norwegian = 26,
		Polish = 27,
		Portuguese = 28,
		Romanian = 29,
		Russian = 30,
		SerboCroatian = 31,
		Slovak = 32,
		Slovenian = 33,
		Spanish = 34,
		Swedish = 35,
		Thai = 36,
		Turkish = 37,
		Ukrainian = 38,
		Vietnamese = 39,
		ChineseSimplified = 40,
		ChineseTraditional = 41,
		Unknown = 42
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		static string s_PersistentDataPath;

		/// <summary>Settable by the host (Unity's is read-only). The stand-in's default is WindowsPlayer.</summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;

		/// <summary>Settable by the host; default English.</summary>
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isWebPlayer { get { return false; } }
		public static bool isFocused { get; set; } = true;
		public static bool isBatchMode { get { return true; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;

		public static bool isMobilePlatform
		{
			get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; }
		}

		public static bool isConsolePlatform
		{
			get { return platform == RuntimePlatform.PS4 || platform == RuntimePlatform.XboxOne || platform == RuntimePlatform.Switch; }
		}

		public static string productName { get; set; } = "Game";
		public static string companyName { get; set; } = "Company";
		public static string version { get; set; } = "1.0";
		public static string identifier { get; set; } = "com.company.game";
		public static string bundleIdentifier { get { return identifier; } }
		public static string unityVersion { get { return "2017.4.0f1"; } }
		public static string absoluteURL { get; set; } = "";
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string temporaryCachePath { get { return Path.GetTempPath(); } }

		/// <summary>Settable by the host; default &lt;LocalApplicationData&gt;/GameSaves.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (string.IsNullOrEmpty(s_PersistentDataPath))
					s_PersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameSaves");
				return s_PersistentDataPath;
			}
			set { s_PersistentDataPath = value; }
		}

		public static event LogCallback logMessageReceived;

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			LogCallback handler = logMessageReceived;
			if (handler == null) return;
			try { handler(condition, stackTrace, type); } catch (Exception) { }
		}

		internal static void ResetEvents()
		{
			logMessageReceived = null;
		}

		public static void OpenURL(string url)
		{
			Host.lastOpenedUrl = url;
			CoreLog.Plain("OpenURL: " + url);
		}

		public static void ExternalEval(string script)
		{
			Host.lastOpenedUrl = script;
			CoreLog.Plain("ExternalEval: " + script);
		}

		public static void ExternalCall(string functionName, params object[] args)
		{
			CoreLog.Plain("ExternalCall: " + functionName);
		}

		/// <summary>Sends OnApplicationQuit to every script, saves PlayerPrefs and sets Host.quitRequested.</summary>
		public static void Quit()
		{
			Host.quitRequested = true;
			CoreRuntime.BroadcastToAll("OnApplicationQuit", null, false);
			PlayerPrefs.Save();
		}

		public static void Quit(int exitCode) { Quit(); }

		// ---------------------------------------------------------------- old level API

		public static int loadedLevel { get { return CoreScenes.ActiveIndex; } }
		public static string loadedLevelName { get { return CoreScenes.ActiveName; } }
		public static int levelCount { get { return CoreScenes.SceneCountInBuild; } }

		public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
		public static AsyncOperation LoadLevelAsync(int index) { return SceneManager.LoadSceneAsync(index); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return SceneManager.LoadSceneAsync(levelName); }
		public static void LoadLevelAdditive(int index) { SceneManager.LoadScene(index, LoadSceneMode.Additive); }
		public static void LoadLevelAdditive(string name) { SceneManager.LoadScene(name, LoadSceneMode.Additive); }
		public static AsyncOperation LoadLevelAdditiveAsync(int index) { return SceneManager.LoadSceneAsync(index, LoadSceneMode.Additive); }
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return SceneManager.LoadSceneAsync(levelName, LoadSceneMode.Additive); }
		public static bool CanStreamedLevelBeLoaded(string levelName) { return CoreScenes.IndexOf(levelName) >= 0; }
		public static bool CanStreamedLevelBeLoaded(int levelIndex) { return levelIndex >= 0 && levelIndex < CoreScenes.SceneCountInBuild; }
	}

	/// <summary>Key/value settings kept in persistentDataPath/playerprefs.json: read on first use (again when the
	/// path changes or after Host.Reset), written by Save() (also on Application.Quit / Host.Quit).</summary>
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store s_Store;
		static string s_LoadedFrom;

		internal static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		static Store Data
		{
			get
			{
				string path = FilePath;
				if (s_Store == null || s_LoadedFrom != path)
				{
					s_Store = Load(path);
					s_LoadedFrom = path;
				}
				return s_Store;
			}
		}

		static Store Load(string path)
		{
			try
			{
				if (File.Exists(path))
				{
					Store s = JsonSerializer.Deserialize<Store>(File.ReadAllText(path));
					if (s != null)
					{
						if (s.ints == null) s.ints = new Dictionary<string, int>();
						if (s.floats == null) s.floats = new Dictionary<string, float>();
						if (s.strings == null) s.strings = new Dictionary<string, string>();
						return s;
					}
				}
			}
			catch (Exception e)
			{
				Debug.LogWarning("PlayerPrefs: could not read " + path + ": " + e.Message);
			}
			return new Store();
		}

		/// <summary>Forgets the in-memory values (unsaved changes are lost, like a killed app).</summary>
		internal static void DropCache()
		{
			s_Store = null;
			s_LoadedFrom = null;
		}

		static void RemoveKey(Store d, string key)
		{
			d.ints.Remove(key);
			d.floats.Remove(key);
			d.strings.Remove(key);
		}

		public static void SetInt(string key, int value) { Store d = Data; RemoveKey(d, key); d.ints[key] = value; }
		public static void SetFloat(string key, float value) { Store d = Data; RemoveKey(d, key); d.floats[key] = value; }
		public static void SetString(string key, string value) { Store d = Data; RemoveKey(d, key); d.strings[key] = value ?? ""; }

		public static int GetInt(string key, int defaultValue) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static float GetFloat(string key, float defaultValue) { float v; return Data.floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static string GetString(string key, string defaultValue) { string v; return Data.strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }

		public static bool HasKey(string key)
		{
			Store d = Data;
			return d.ints.ContainsKey(key) || d.floats.ContainsKey(key) || d.strings.ContainsKey(key);
		}

		public static void DeleteKey(string key) { RemoveKey(Data, key); }

		public static void DeleteAll()
		{
			Store d = Data;
			d.ints.Clear();
			d.floats.Clear();
			d.strings.Clear();
		}

		public static void Save()
		{
			if (s_Store == null) return;
			string path = s_LoadedFrom ?? FilePath;
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllText(path, JsonSerializer.Serialize(s_Store, new JsonSerializerOptions { WriteIndented = true }));
			}
			catch (Exception e)
			{
				Debug.LogWarning("PlayerPrefs: could not write " + path + ": " + e.Message);
			}
		}
	}
}
