using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Keeps the player's saved data (settings, coins, progress) in PlayerPrefs as JSON. The data is
/// loaded when the manager wakes up (or when it is first read, if that comes earlier) and saved
/// when the app pauses or quits, or when save() is called.
/// </summary>
public class BaseDataManager : CustomUnitySingletonPersistent<BaseDataManager> {

	public const string SAVE_KEY = "PersistentObjectData";

	private PersistentObjectBaseData _persistentObject;

	/// <summary>
	/// The saved data, a PersistentObjectData.
	/// </summary>
	public PersistentObjectBaseData persistentObject {
		get {
			if (_persistentObject == null) {
				load();
			}
			return _persistentObject;
		}
		set { _persistentObject = value; }
	}

	protected override void Awake() {
		base.Awake();

		if (isDuplicate) {
			return;
		}

		if (_persistentObject == null) {
			load();
		}
	}

	/// <summary>
	/// Reads the saved data, or starts with new data when there is none or it can not be read.
	/// </summary>
	public void load() {
		PersistentObjectData data = null;

		if (PlayerPrefs.HasKey(SAVE_KEY)) {
			string json = PlayerPrefs.GetString(SAVE_KEY);
			if (!string.IsNullOrEmpty(json)) {
				try {
					data = JsonUtility.FromJson<PersistentObjectData>(json);
				}
				catch (Exception e) {
					Debug.LogWarning("Saved data could not be read, starting new: " + e.Message);
					data = null;
				}
			}
		}

		if (data == null) {
			data = new PersistentObjectData();
		}
		else {
			fillMissingArrays(data, new PersistentObjectData());
		}

		if (string.IsNullOrEmpty(data.currentLanguage)) {
			data.currentLanguage = LanguageHelper.Get2LetterISOCodeFromSystemLanguage();
		}

		_persistentObject = data;
	}

	public void save() {
		if (_persistentObject == null) {
			return;
		}

		PlayerPrefs.SetString(SAVE_KEY, JsonUtility.ToJson(_persistentObject));
		PlayerPrefs.Save();
	}

	protected virtual void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus && !isDuplicate) {
			save();
		}
	}

	protected virtual void OnApplicationQuit() {
		if (!isDuplicate) {
			save();
		}
	}

	/// <summary>
	/// Data saved by an older version may lack an array or hold a shorter one: those get the new
	/// length, keeping the saved values.
	/// </summary>
	private static void fillMissingArrays(object loaded, object defaults) {
		foreach (FieldInfo field in loaded.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (!field.FieldType.IsArray) {
				continue;
			}

			Array current = (Array)field.GetValue(loaded);
			Array fresh = (Array)field.GetValue(defaults);
			if (fresh == null) {
				continue;
			}

			if (current == null) {
				field.SetValue(loaded, fresh);
			}
			else if (current.Length < fresh.Length) {
				Array.Copy(current, fresh, current.Length);
				field.SetValue(loaded, fresh);
			}
		}
	}
}

/// <summary>
/// The settings every game saves; the game's own PersistentObjectData adds its progress.
/// </summary>
[System.Serializable]
public class PersistentObjectBaseData {

	public float musicVolume = 1f;

	public float soundVolume = 1f;

	public bool isShowingAds = true;

	public int diamonds = 0;

	/// <summary>
	/// True once the player has bought something (a spender).
	/// </summary>
	public bool analyticsUserType = false;

	/// <summary>
	/// Two-letter language code, from the system language when empty.
	/// </summary>
	public string currentLanguage = string.Empty;
}
