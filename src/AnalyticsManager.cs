using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sends the game's events to the analytics service (UnityEngine.Analytics.Analytics.CustomEvent).
/// Level events carry the current level: "Pack", "Level" (inside the pack) and "LevelNormal" (the
/// flat index), and "Stars" when given.
/// </summary>
[AutoCreateSingleton]
public class AnalyticsManager : PersistentLocalSingleton<AnalyticsManager>
{
	public void SendEventHit(string name, Dictionary<string, object> values)
	{
		UnityEngine.Analytics.Analytics.CustomEvent(name, values ?? new Dictionary<string, object>());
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
		Dictionary<string, object> values = new Dictionary<string, object>();
		DataManager dataManager = CustomUnitySingletonPersistent<BaseDataManager>.hasInstance ? CustomUnitySingletonPersistent<BaseDataManager>.Instance as DataManager : null;
		if (dataManager != null)
		{
			values["Pack"] = dataManager.currentPack;
			values["Level"] = dataManager.currentLevel;
			values["LevelNormal"] = dataManager.currentLevelNormal;
		}
		return values;
	}
}
