using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The game's start as on a phone, then typed commands (one a line) until the input ends or the
// game quits: tap NAME|PARENT/CHILD, wait SECONDS, move NAME X Y Z, hit NAME SPEED (with "Ground"),
// set SLIDER VALUE (as dragging its handle), show (screen, panels, texts, toggles, sliders, the level's state), quit.
public static class Program
{
	public static int Main(string[] args)
	{
		Start();
		string line;
		while (!Host.quitRequested && (line = Console.ReadLine()) != null && Execute(line.Trim()))
		{
		}
		if (Host.quitRequested)
		{
			Console.WriteLine("the game has quit");
		}
		else
		{
			Host.Quit();
		}
		return 0;
	}

	// What the engine does on a phone before the first frame; the tests start the game with it too.
	public static void Start()
	{
		Application.platform = RuntimePlatform.Android;
		string url = Environment.GetEnvironmentVariable("SHEETS_URL");
		GoogleSpreadsheetUtils.serviceUrl = !string.IsNullOrEmpty(url) ? url : "file://" + Path.Combine(AppContext.BaseDirectory, "sheets") + "/";
		Scenes.Register();
		Host.LoadScene(Scenes.PreloaderScene);
	}

	// Runs one command; false ends the run.
	static bool Execute(string line)
	{
		if (line.Length == 0 || line.StartsWith("#"))
		{
			return true;
		}
		Console.WriteLine("> " + line);
		string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		string command = parts[0].ToLowerInvariant();
		GameObject go;
		try
		{
			if (command == "quit")
			{
				return false;
			}
			else if (command == "show")
			{
				Show();
			}
			else if (command == "wait")
			{
				Host.Wait(Number(parts[1]));
			}
			else if (command == "set")
			{
				Slider slider = (go = FindActive(parts[1])) != null ? go.GetComponent<Slider>() : null;
				if (slider == null || !slider.IsActive() || !slider.IsInteractable())
				{
					Console.WriteLine("no active slider named " + parts[1]);
				}
				else
				{
					slider.value = Number(parts[2]);
				}
			}
			else if (command != "tap" && command != "move" && command != "hit")
			{
				Console.WriteLine("unknown command: " + parts[0] + " (commands: tap, wait, move, hit, set, show, quit)");
			}
			else if ((go = FindActive(parts[1])) == null)
			{
				Console.WriteLine("no active object named " + parts[1]);
			}
			else if (command == "tap")
			{
				Host.Tap(go);
			}
			else if (command == "move")
			{
				go.transform.position = new Vector3(Number(parts[2]), Number(parts[3]), Number(parts[4]));
			}
			else
			{
				Host.Collide(go, Host.Find("Ground"), Number(parts[2]));
			}
		}
		catch (Exception ex)
		{
			// The game's own exceptions end up in the log as in Unity; the run goes on.
			Console.WriteLine("error: " + ex.GetType().Name + ": " + ex.Message);
		}
		return true;
	}

	static float Number(string text)
	{
		return float.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	// The active object of that name, or for "A/B/C" the active child B/C of an active A.
	public static GameObject FindActive(string path)
	{
		string[] names = path.Split(new char[] { '/' }, 2);
		foreach (GameObject go in Host.AllObjects)
		{
			if (go != null && go.name == names[0] && go.activeInHierarchy)
			{
				Transform found = names.Length > 1 ? go.transform.Find(names[1]) : go.transform;
				if (found != null && found.gameObject.activeInHierarchy)
				{
					return found.gameObject;
				}
			}
		}
		return null;
	}

	static void Show()
	{
		Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
		UserInterface ui = UserInterface.Instance;
		if (ui != null && ui.gameObject.activeInHierarchy)
		{
			Console.WriteLine("screen: " + ui.currentScreen);
			Console.WriteLine("top panel: " + (ui.currentPanel != null ? ui.currentPanel.name : "(none)"));
			// The active panels of the screens, then the other active panels next to the screens.
			foreach (GameObject screen in ui.screens)
			{
				foreach (Transform child in screen.transform)
				{
					if (child.gameObject.activeInHierarchy)
					{
						Console.WriteLine("panel " + child.name);
					}
				}
			}
			foreach (Transform child in ui.transform)
			{
				if (child.gameObject.activeInHierarchy && Array.IndexOf(ui.screens, child.gameObject) < 0 && child != ui.transitionAnim.transform)
				{
					Console.WriteLine("panel " + child.name);
				}
			}
			if (ui.transitionActive)
			{
				Console.WriteLine("transition");
			}
		}
		else
		{
			Console.WriteLine("screen: (none)");
		}

		GameHud hud = GameHud.Instance;
		if (hud != null && hud.isActiveAndEnabled && hud.currentLevel != null)
		{
			LevelClass level = hud.currentLevel;
			string line = "game: " + hud.currentState + ", level " + (DataManager.Instance.currentLevelNormal + 1)
				+ ", time " + UtilParking.FormatSeconds(hud.levelTime) + ", aircraft at " + Format(PlayerCar.Instance.transform.position);
			if (level.currentSpotIndex < level.parkingSpotArray.Length)
			{
				line += ", next " + level.currentSpot.name + " (" + (level.currentSpotIndex + 1) + "/" + level.parkingSpotArray.Length + ") at " + Format(level.currentSpot.transform.position);
			}
			Console.WriteLine(line);
		}

		foreach (GameObject go in Host.AllObjects)
		{
			if (go != null && go.transform.parent == null)
			{
				ShowTree(go.transform);
			}
		}
	}

	// Texts, toggles and sliders of an active object, then its children, depth first.
	static void ShowTree(Transform t)
	{
		if (!t.gameObject.activeInHierarchy)
		{
			return;
		}
		foreach (Text text in t.GetComponents<Text>())
		{
			if (text.enabled)
			{
				Console.WriteLine("text " + t.name + ": " + text.text);
			}
		}
		foreach (Toggle toggle in t.GetComponents<Toggle>())
		{
			Console.WriteLine("toggle " + t.name + ": " + (toggle.isOn ? "on" : "off"));
		}
		foreach (Slider slider in t.GetComponents<Slider>())
		{
			Console.WriteLine("slider " + t.name + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
		}
		foreach (Transform child in t)
		{
			ShowTree(child);
		}
	}

	static string Format(Vector3 v)
	{
		return string.Format(CultureInfo.InvariantCulture, "{0:0.#} {1:0.#} {2:0.#}", v.x, v.y, v.z);
	}
}
