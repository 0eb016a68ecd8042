using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sends the game's events to the analytics service. Level events carry the current "Pack",
/// "Level" (inside the pack) and "LevelNormal" (the flat index), and "Stars" when given.
/// </summary>
public class AnalyticsManager : PersistentLocalSingleton<AnalyticsManager>
{
	public void SendEventHit(string name, Dictionary<string, object> values)
	{
		UnityEngine.Analytics.Analytics.CustomEvent(name, values);
	}

	public void levelEvent(string name)
	{
		SendEventHit(name, levelValues());
	}

	public void levelEvent(string name, int stars)
	{
		Dictionary<string, object> values = levelValues();
		values["Stars"] = stars;
		SendEventHit(name, values);
	}

	private Dictionary<string, object> levelValues()
	{
		DataManager data = DataManager.Instance;
		return new Dictionary<string, object>
		{
			{ "Pack", data.currentPack },
			{ "Level", data.currentLevel },
			{ "LevelNormal", data.currentLevelNormal }
		};
	}
}
