using UnityEngine;

/// <summary>
/// Scene singleton: Instance is the one that last woke up, else the first active one found.
/// </summary>
public class CustomUnitySingleton<T> : MonoBehaviour where T : MonoBehaviour {

	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}

	public static bool hasInstance {
		get { return Instance != null; }
	}

	protected virtual void Awake() {
		instance = this as T;
		CustomAwake();
	}

	protected virtual void CustomAwake() {
	}

	protected virtual void Start() {
	}
}

/// <summary>
/// Singleton kept across scene loads; a later copy (the same object in a scene loaded again)
/// removes itself. A subclass of T counts as T (DataManager is the BaseDataManager).
/// </summary>
public class CustomUnitySingletonPersistent<T> : CustomUnitySingleton<T> where T : MonoBehaviour {

	protected static T _instance {
		get { return Instance; }
	}

	protected override void Awake() {
		if (Instance != this) {
			// Disabled at once so that it never starts.
			enabled = false;
			Destroy(gameObject);
			return;
		}

		DontDestroyOnLoad(gameObject);
		base.Awake();
	}
}

/// <summary>
/// A persistent service set up in CustomStart, at Start.
/// </summary>
public class PersistentLocalSingleton<T> : CustomUnitySingletonPersistent<T> where T : MonoBehaviour {

	protected override void Start() {
		CustomStart();
	}

	protected virtual void CustomStart() {
	}
}

/// <summary>
/// The base of TweenManger, which nothing calls.
/// </summary>
public class CustomSingleton<T> : MonoBehaviour where T : MonoBehaviour {
}
