// Stand-in for the Unity engine: Application, RuntimePlatform, SystemLanguage and PlayerPrefs (a JSON file).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
		WebGLPlayer = 17
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		French = 14,
		German = 15,
		Italian = 21,
		Japanese = 22,
		Korean = 23,
		Polish = 27,
		Portuguese = 28,
		Russian = 30,
		Spanish = 34,
		Turkish = 37,
		Unknown = 42
	}

	public static class Application
	{
		static string s_PersistentDataPath;

		// Settable by the host (Unity's is read-only). The language follows the machine's (LANG): English
		// when that is not a SystemLanguage member.
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
		public static SystemLanguage systemLanguage { get; set; } = Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(" (")[0], out SystemLanguage language) ? language : SystemLanguage.English;

		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isWebPlayer { get { return false; } }

		// Settable by the host; default <LocalApplicationData>/GameSaves.
		public static string persistentDataPath
		{
			get
			{
				if (string.IsNullOrEmpty(s_PersistentDataPath))
					s_PersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "GameSaves");
				return s_PersistentDataPath;
			}
			set { s_PersistentDataPath = value; }
		}

		public static void OpenURL(string url)
		{
			Host.lastOpenedUrl = url;
			Host.Print("OpenURL: " + url);
		}

		public static void ExternalEval(string script)
		{
			Host.lastOpenedUrl = script;
			Host.Print("ExternalEval: " + script);
		}

		// Sends OnApplicationQuit to every script, saves PlayerPrefs and sets Host.quitRequested.
		public static void Quit()
		{
			Host.quitRequested = true;
			Host.Quit();
		}

		public static AsyncOperation LoadLevelAsync(int index) { return SceneManagement.SceneManager.LoadSceneAsync(index); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return SceneManagement.SceneManager.LoadSceneAsync(levelName); }
	}

	// Strings kept in persistentDataPath/playerprefs.json: read on first use (again when the path changes or
	// after Host.Reset), written by Save() (also on Application.Quit / Host.Quit).
	public static class PlayerPrefs
	{
		// The file's layout: {"strings": {...}}.
		sealed class Store
		{
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store s_Store;
		static string s_LoadedFrom;

		static Dictionary<string, string> Data
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, "playerprefs.json");
				if (s_Store == null || s_LoadedFrom != path)
				{
					s_Store = null;
					try
					{
						if (File.Exists(path)) s_Store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path));
					}
					catch (Exception e)
					{
						Debug.LogWarning("PlayerPrefs: could not read " + path + ": " + e.Message);
					}
					if (s_Store == null || s_Store.strings == null) s_Store = new Store();
					s_LoadedFrom = path;
				}
				return s_Store.strings;
			}
		}

		// Forgets the in-memory values (unsaved changes are lost, like a killed app).
		internal static void DropCache()
		{
			s_Store = null;
		}

		public static void SetString(string key, string value) { Data[key] = value ?? ""; }

		public static string GetString(string key) { string v; return Data.TryGetValue(key, out v) ? v : ""; }

		public static bool HasKey(string key) { return Data.ContainsKey(key); }

		public static void Save()
		{
			if (s_Store == null) return;
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(s_LoadedFrom));
				File.WriteAllText(s_LoadedFrom, JsonSerializer.Serialize(s_Store));
			}
			catch (Exception e)
			{
				Debug.LogWarning("PlayerPrefs: could not write " + s_LoadedFrom + ": " + e.Message);
			}
		}
	}
}
