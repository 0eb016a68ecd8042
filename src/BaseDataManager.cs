using UnityEngine;

/// <summary>
/// Keeps the player's saved data in PlayerPrefs as JSON: loaded at Awake, saved when the app
/// pauses or quits, or on save().
/// </summary>
public class BaseDataManager : CustomUnitySingletonPersistent<BaseDataManager> {

	private const string SAVE_KEY = "PersistentObjectData";

	private PersistentObjectBaseData _persistentObject;

	public PersistentObjectBaseData persistentObject {
		get { return _persistentObject; }
	}

	protected override void CustomAwake() {
		string json = PlayerPrefs.GetString(SAVE_KEY);
		PersistentObjectData data = string.IsNullOrEmpty(json) ? new PersistentObjectData() : JsonUtility.FromJson<PersistentObjectData>(json);

		if (string.IsNullOrEmpty(data.currentLanguage)) {
			data.currentLanguage = LanguageHelper.Get2LetterISOCodeFromSystemLanguage();
		}

		_persistentObject = data;
	}

	public void save() {
		// A copy that removed itself has nothing to save.
		if (_persistentObject == null) {
			return;
		}

		PlayerPrefs.SetString(SAVE_KEY, JsonUtility.ToJson(_persistentObject));
		PlayerPrefs.Save();
	}

	protected virtual void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			save();
		}
	}

	protected virtual void OnApplicationQuit() {
		save();
	}
}

[System.Serializable]
public class PersistentObjectBaseData {

	public float musicVolume = 1f;

	public float soundVolume = 1f;

	public bool isShowingAds = true;

	public int diamonds = 0;

	/// <summary>
	/// True once the player has bought something.
	/// </summary>
	public bool analyticsUserType = false;

	/// <summary>
	/// Two-letter language code, from the system language when empty.
	/// </summary>
	public string currentLanguage = string.Empty;
}
