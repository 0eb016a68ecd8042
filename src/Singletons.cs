using System;
using UnityEngine;

/// <summary>
/// Scene singleton: the live component of type T. Instance is the one that last ran Awake, or,
/// when that one is missing or destroyed, the first active one found in the scene (so it also
/// works before its Awake ran). Subclasses set up in CustomAwake, or override Awake and call
/// base.Awake().
/// </summary>
public class CustomUnitySingleton<T> : MonoBehaviour where T : MonoBehaviour {

	private static T instanceField;

	/// <summary>
	/// The live instance (a destroyed one counts as missing), or null when there is none.
	/// </summary>
	protected static T _instance {
		get { return Instance; }
		set { instanceField = value; }
	}

	public static T Instance {
		get {
			if (instanceField == null) {
				instanceField = FindObjectOfType<T>();
			}
			return instanceField;
		}
	}

	public static bool hasInstance {
		get { return Instance != null; }
	}

	protected virtual void Awake() {
		instanceField = this as T;
		CustomAwake();
	}

	protected virtual void CustomAwake() {
	}

	protected virtual void Start() {
	}
}

/// <summary>
/// Singleton that survives scene loads (its object, at the root of the scene, is kept with
/// DontDestroyOnLoad). The first one to wake up stays; a later copy (the same object in a scene
/// loaded again) removes itself, and is disabled at once so that it never starts. A subclass of T counts as T (DataManager is
/// the BaseDataManager).
/// </summary>
public class CustomUnitySingletonPersistent<T> : MonoBehaviour where T : MonoBehaviour {

	private static T instanceField;

	/// <summary>
	/// The live instance (a destroyed one counts as missing), or null when there is none. Read by
	/// subclasses such as DataManager.Instance.
	/// </summary>
	protected static T _instance {
		get { return Instance; }
		set { instanceField = value; }
	}

	public static T Instance {
		get {
			if (instanceField == null) {
				instanceField = FindObjectOfType<T>();
				if (instanceField == null && typeof(T).IsDefined(typeof(AutoCreateSingletonAttribute), true)) {
					// Services without settings make themselves when nobody put one in the scene.
					GameObject go = new GameObject(typeof(T).Name);
					instanceField = go.AddComponent<T>();
				}
			}
			return instanceField;
		}
	}

	public static bool hasInstance {
		get { return Instance != null; }
	}

	/// <summary>
	/// True on a copy that found another instance already living and is removing itself.
	/// </summary>
	protected bool isDuplicate {
		get { return duplicate; }
	}

	private bool duplicate;

	protected virtual void Awake() {
		if (instanceField != null && instanceField != this) {
			duplicate = true;
			enabled = false;
			Destroy(gameObject);
			return;
		}

		instanceField = this as T;
		// As in Unity, this works for an object at the root of the scene.
		DontDestroyOnLoad(gameObject);
		CustomAwake();
	}

	protected virtual void CustomAwake() {
	}

	protected virtual void Start() {
	}
}

/// <summary>
/// A persistent singleton for the game's services (ads, analytics, store, cross-promotion,
/// social): set up in CustomStart, which runs at Start.
/// </summary>
public class PersistentLocalSingleton<T> : CustomUnitySingletonPersistent<T> where T : MonoBehaviour {

	protected override void Start() {
		base.Start();
		CustomStart();
	}

	protected virtual void CustomStart() {
	}
}

/// <summary>
/// A singleton that needs no scene setup: Instance finds the live one or makes one on a new
/// GameObject.
/// </summary>
public class CustomSingleton<T> : MonoBehaviour where T : MonoBehaviour {

	private static T instanceField;

	public static T Instance {
		get {
			if (instanceField == null) {
				instanceField = FindObjectOfType<T>();
				if (instanceField == null) {
					GameObject go = new GameObject(typeof(T).Name);
					instanceField = go.AddComponent<T>();
				}
			}
			return instanceField;
		}
	}

	public static bool hasInstance {
		get { return instanceField != null || FindObjectOfType<T>() != null; }
	}

	protected virtual void Awake() {
		if (instanceField == null) {
			instanceField = this as T;
		}
	}
}

/// <summary>
/// Marks a persistent singleton that Instance creates on a new GameObject when none exists.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = true)]
public class AutoCreateSingletonAttribute : Attribute {
}
