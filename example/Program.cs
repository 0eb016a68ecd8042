using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's start: the host's part, as the engine does it on a phone. It registers the scenes,
/// loads the first one, then plays typed commands (one a line) until the input ends or the game
/// quits:
///   tap NAME          a touch on the active object of that name, or path "Parent/child"
///   wait SECONDS      lets the game run that long
///   move NAME X Y Z   puts the object at that position (stands in for flight)
///   hit NAME SPEED    a collision of the object with "Ground" at that speed (stands in for physics)
///   show              the current screen, the panel on top, the active panels, texts, toggles
///                     and sliders (and, in a level, the state, the time and the next spot)
///   quit              ends the run
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Start();
		Run(Console.In, Console.Out);
		return 0;
	}

	/// <summary>
	/// What the engine does before the first frame on a phone: the platform, the address of the
	/// sheet service (the files copied next to the program unless SHEETS_URL says otherwise), the
	/// scenes in build order, and the first scene.
	/// </summary>
	public static void Start()
	{
		Application.platform = RuntimePlatform.Android;
		GoogleSpreadsheetUtils.serviceUrl = SheetsUrl();
		Scenes.Register();
		Host.LoadScene(Scenes.PreloaderScene);
	}

	public static string SheetsUrl()
	{
		string url = Environment.GetEnvironmentVariable("SHEETS_URL");
		if (!string.IsNullOrEmpty(url))
		{
			return url;
		}
		return "file://" + Path.Combine(AppContext.BaseDirectory, "sheets") + "/";
	}

	/// <summary>
	/// Plays the commands of input until it ends, a quit command, or the game quits; then the game
	/// gets OnApplicationQuit (unless it quit itself, which already sent it).
	/// </summary>
	public static void Run(TextReader input, TextWriter output)
	{
		string line;
		while (!Host.quitRequested && (line = input.ReadLine()) != null)
		{
			if (!Execute(line, output))
			{
				break;
			}
		}
		if (Host.quitRequested)
		{
			output.WriteLine("the game has quit");
		}
		else
		{
			Host.Quit();
		}
		output.Flush();
	}

	/// <summary>
	/// Runs one command line. Returns false when the run should end (quit).
	/// </summary>
	public static bool Execute(string line, TextWriter output)
	{
		if (line == null)
		{
			return false;
		}
		string trimmed = line.Trim();
		if (trimmed.Length == 0 || trimmed.StartsWith("#"))
		{
			return true;
		}
		output.WriteLine("> " + trimmed);

		string[] parts = trimmed.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		string command = parts[0].ToLowerInvariant();
		try
		{
			switch (command)
			{
				case "tap":
					return tap(parts, output);
				case "wait":
					return wait(parts, output);
				case "move":
					return move(parts, output);
				case "hit":
					return hit(parts, output);
				case "show":
					Show(output);
					return true;
				case "quit":
				case "exit":
					return false;
				case "help":
					output.WriteLine("commands: tap NAME | wait SECONDS | move NAME X Y Z | hit NAME SPEED | show | quit");
					return true;
				default:
					output.WriteLine("unknown command: " + parts[0] + " (commands: tap, wait, move, hit, show, quit)");
					return true;
			}
		}
		catch (Exception ex)
		{
			// The game's own exceptions end up in the log as in Unity; the run goes on.
			output.WriteLine("error: " + ex.GetType().Name + ": " + ex.Message);
			return true;
		}
	}

	static bool tap(string[] parts, TextWriter output)
	{
		if (parts.Length < 2)
		{
			output.WriteLine("usage: tap NAME");
			return true;
		}
		GameObject go = FindActive(parts[1]);
		if (go == null)
		{
			output.WriteLine("no active object named " + parts[1]);
			return true;
		}
		Host.Tap(go);
		return true;
	}

	static bool wait(string[] parts, TextWriter output)
	{
		float seconds;
		if (parts.Length < 2 || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
		{
			output.WriteLine("usage: wait SECONDS");
			return true;
		}
		Host.Wait(seconds);
		return true;
	}

	static bool move(string[] parts, TextWriter output)
	{
		float x, y, z;
		if (parts.Length < 5
			|| !float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			|| !float.TryParse(parts[3], NumberStyles.Float, CultureInfo.InvariantCulture, out y)
			|| !float.TryParse(parts[4], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
		{
			output.WriteLine("usage: move NAME X Y Z");
			return true;
		}
		GameObject go = FindActive(parts[1]);
		if (go == null)
		{
			output.WriteLine("no active object named " + parts[1]);
			return true;
		}
		go.transform.position = new Vector3(x, y, z);
		return true;
	}

	static bool hit(string[] parts, TextWriter output)
	{
		float speed;
		if (parts.Length < 3 || !float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out speed))
		{
			output.WriteLine("usage: hit NAME SPEED");
			return true;
		}
		GameObject go = FindActive(parts[1]);
		if (go == null)
		{
			output.WriteLine("no active object named " + parts[1]);
			return true;
		}
		GameObject ground = Host.Find("Ground");
		if (ground == null)
		{
			output.WriteLine("no active object named Ground");
			return true;
		}
		Host.Collide(go, ground, speed);
		return true;
	}

	/// <summary>
	/// The active object of that name, or for a path "A/B/C" the active child B/C of the active
	/// object A.
	/// </summary>
	public static GameObject FindActive(string nameOrPath)
	{
		if (string.IsNullOrEmpty(nameOrPath))
		{
			return null;
		}
		int slash = nameOrPath.IndexOf('/');
		if (slash < 0)
		{
			GameObject found = Host.Find(nameOrPath);
			return found != null && found.activeInHierarchy ? found : null;
		}
		string first = nameOrPath.Substring(0, slash);
		string rest = nameOrPath.Substring(slash + 1);
		foreach (GameObject root in activeObjectsNamed(first))
		{
			Transform child = root.transform.Find(rest);
			if (child != null && child.gameObject.activeInHierarchy)
			{
				return child.gameObject;
			}
		}
		return null;
	}

	static IEnumerable<GameObject> activeObjectsNamed(string name)
	{
		foreach (GameObject go in Host.AllObjects)
		{
			if (go != null && go.name == name && go.activeInHierarchy)
			{
				yield return go;
			}
		}
	}

	/// <summary>
	/// Prints the current screen, the panel on top, every active panel (the active children of the
	/// active screens and the other active panels on the canvas) and every active Text, in hierarchy
	/// order, as "text NAME: content".
	/// </summary>
	public static void Show(TextWriter output)
	{
		output.WriteLine("scene: " + SceneManager.GetActiveScene().name);

		UserInterface ui = CustomUnitySingleton<UserInterface>.hasInstance ? UserInterface.Instance : null;
		if (ui != null && ui.gameObject.activeInHierarchy)
		{
			output.WriteLine("screen: " + ui.currentScreen);
			GameObject top = ui.currentPanel;
			output.WriteLine("top panel: " + (top != null ? top.name : "(none)"));
			foreach (GameObject panel in activePanels(ui))
			{
				output.WriteLine("panel " + panel.name);
			}
			if (ui.transitionActive)
			{
				output.WriteLine("transition");
			}
		}
		else
		{
			output.WriteLine("screen: (none)");
		}

		showGame(output);

		foreach (GameObject go in hierarchy())
		{
			if (!go.activeInHierarchy)
			{
				continue;
			}
			foreach (Text text in go.GetComponents<Text>())
			{
				if (text.enabled)
				{
					output.WriteLine("text " + go.name + ": " + text.text);
				}
			}
			foreach (Toggle toggle in go.GetComponents<Toggle>())
			{
				output.WriteLine("toggle " + go.name + ": " + (toggle.isOn ? "on" : "off"));
			}
			foreach (Slider slider in go.GetComponents<Slider>())
			{
				output.WriteLine("slider " + go.name + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
			}
		}
	}

	static List<GameObject> activePanels(UserInterface ui)
	{
		List<GameObject> panels = new List<GameObject>();
		HashSet<GameObject> screens = new HashSet<GameObject>();
		if (ui.screens != null)
		{
			foreach (GameObject screen in ui.screens)
			{
				if (screen != null)
				{
					screens.Add(screen);
				}
			}
		}
		foreach (GameObject screen in screens)
		{
			if (!screen.activeInHierarchy)
			{
				continue;
			}
			foreach (Transform child in screen.transform)
			{
				if (child.gameObject.activeInHierarchy)
				{
					panels.Add(child.gameObject);
				}
			}
		}
		// Panels kept outside the screens (shared ones, such as the store), next to the screens.
		HashSet<Transform> parents = new HashSet<Transform>();
		foreach (GameObject screen in screens)
		{
			if (screen.transform.parent != null)
			{
				parents.Add(screen.transform.parent);
			}
		}
		foreach (Transform parent in parents)
		{
			foreach (Transform child in parent)
			{
				GameObject go = child.gameObject;
				if (go.activeInHierarchy && !screens.Contains(go) && (ui.transitionAnim == null || go != ui.transitionAnim.gameObject))
				{
					panels.Add(go);
				}
			}
		}
		return panels;
	}

	/// <summary>
	/// While a level is played: where the aircraft is and which spot is next.
	/// </summary>
	static void showGame(TextWriter output)
	{
		if (!CustomUnitySingleton<GameHud>.hasInstance)
		{
			return;
		}
		GameHud hud = GameHud.Instance;
		if (hud == null || !hud.isActiveAndEnabled || hud.currentLevel == null)
		{
			return;
		}
		LevelClass level = hud.currentLevel;
		string line = "game: " + hud.currentState + ", level " + (DataManager.Instance.currentLevelNormal + 1)
			+ ", time " + UtilParking.FormatSeconds(hud.levelTime);
		if (CustomUnitySingleton<PlayerCar>.hasInstance && PlayerCar.Instance != null)
		{
			line += ", aircraft at " + format(PlayerCar.Instance.transform.position);
		}
		if (level.parkingSpotArray != null && level.currentSpotIndex < level.parkingSpotArray.Length)
		{
			ParkingSpot spot = level.currentSpot;
			line += ", next " + spot.name + " (" + (level.currentSpotIndex + 1) + "/" + level.parkingSpotArray.Length + ") at " + format(spot.transform.position);
		}
		output.WriteLine(line);
	}

	static string format(Vector3 v)
	{
		return string.Format(CultureInfo.InvariantCulture, "{0:0.#} {1:0.#} {2:0.#}", v.x, v.y, v.z);
	}

	/// <summary>
	/// Every live object, roots in creation order, each followed by its children depth first.
	/// </summary>
	static IEnumerable<GameObject> hierarchy()
	{
		List<GameObject> roots = new List<GameObject>();
		foreach (GameObject go in Host.AllObjects)
		{
			if (go != null && go.transform.parent == null)
			{
				roots.Add(go);
			}
		}
		Stack<Transform> stack = new Stack<Transform>();
		foreach (GameObject root in roots)
		{
			stack.Push(root.transform);
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				yield return t.gameObject;
				for (int i = t.childCount - 1; i >= 0; i--)
				{
					stack.Push(t.GetChild(i));
				}
			}
		}
	}
}
