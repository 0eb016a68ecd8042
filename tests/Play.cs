using System;
using System.Linq;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the example starts it (its scenes, a phone, the sheet files), with the save in a
/// folder of the tests' own, and plays it through the example's typed commands.
/// </summary>
static class Play
{
	static readonly string saves = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

	/// <summary>A new run from the first scene; keepSave keeps what the last run saved.</summary>
	public static void Start(bool keepSave = false, SystemLanguage language = SystemLanguage.English)
	{
		Host.Reset();
		Host.logToConsole = false;
		Application.systemLanguage = language;
		if (!keepSave && Directory.Exists(saves))
			Directory.Delete(saves, true);
		Application.persistentDataPath = saves;
		Program.Start();
	}

	/// <summary>An empty world, for a component on its own.</summary>
	public static void Empty()
	{
		Host.Reset();
		Host.logToConsole = false;
		Application.platform = RuntimePlatform.Android;
	}

	/// <summary>A new active object with that component.</summary>
	public static T Make<T>(string name = null) where T : Component
	{
		return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
	}

	/// <summary>A blank material of that name, as the scenes' art.</summary>
	public static Material Blank(string name)
	{
		return new Material(Shader.Find("Standard")) { name = name };
	}

	/// <summary>Past the splash and the loading transition, on the title menu.</summary>
	public static void ToTitle(bool keepSave = false, SystemLanguage language = SystemLanguage.English)
	{
		Start(keepSave, language);
		Host.Wait(5);
	}

	/// <summary>Title, play, the pack, the level: the garage.</summary>
	public static void ToGarage(int pack = 0, int level = 0)
	{
		ToTitle();
		DataManager.Instance.unlockAllLevels();
		Tap("PlayButton", 1);
		Tap("PacksTable/element0" + pack, 1);
		Tap("LevelsTable/element0" + level, 2);
	}

	/// <summary>The garage's play: the game's HUD.</summary>
	public static void ToGame(int pack = 0, int level = 0)
	{
		ToGarage(pack, level);
		Tap("GaragePlayButton", 2);
	}

	public static GameObject Find(string nameOrPath)
	{
		GameObject go = Program.FindActive(nameOrPath);
		Assert.True(go != null, nameOrPath + " is not active");
		return go;
	}

	/// <summary>A touch on the active object of that name or path, then seconds of play.</summary>
	public static void Tap(string nameOrPath, float seconds = 0)
	{
		Host.Tap(Find(nameOrPath));
		Host.Wait(seconds);
	}

	public static bool Active(string nameOrPath)
	{
		return Program.FindActive(nameOrPath) != null;
	}

	public static string Text(string name)
	{
		return Find(name).GetComponent<UnityEngine.UI.Text>().text;
	}

	/// <summary>How many analytics events of that name were sent.</summary>
	public static int Events(string name)
	{
		return UnityEngine.Analytics.Analytics.events.FindAll(e => e.name == name).Count;
	}

	public static System.Collections.Generic.Dictionary<string, object> LastEvent(string name)
	{
		return UnityEngine.Analytics.Analytics.events.FindLast(e => e.name == name).data;
	}

	public static GameObject Top
	{
		get { return UserInterface.Instance.currentPanel; }
	}
}
