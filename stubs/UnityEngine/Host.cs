// Stand-in for the Unity engine: Host, the stand-in's own driver for example/ and tests (frames, scenes, input, physics events).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	/// <summary>
	/// Drives the stand-in engine. Besides the members of the shared spec it has these helpers:
	/// <list type="bullet">
	/// <item>logLines / errors: every Debug line since Reset (errors: LogError/LogException/asserts only).</item>
	/// <item>LoadScene(int buildIndex); StepUntil(condition, maxFrames): steps until the condition holds.</item>
	/// <item>MakePrefab(go) / Prefab(name, types): a prefab asset: never awake, not found, not in a scene,
	/// survives scene loads; Instantiate gives live copies (active if the prefab's activeSelf is).</item>
	/// <item>Move(go, position[, rotation]): puts an object somewhere (world space).</item>
	/// <item>PointerDown / PointerUp / Click: the single pointer events of Tap.</item>
	/// </list>
	/// </summary>
	public static class Host
	{
		public static bool logToConsole = true;
		public static string lastOpenedUrl;
		public static bool quitRequested;

		/// <summary>Every line printed through Debug (and OpenURL/ExternalEval) since the last Reset.</summary>
		public static readonly List<string> logLines = new List<string>();
		/// <summary>The errors, exceptions and failed asserts printed since the last Reset.</summary>
		public static readonly List<string> errors = new List<string>();

		public static event Action onReset;

		/// <summary>Destroys every object without messages and clears scenes, coroutines, invokes, time and
		/// logs; keeps Application settings (persistentDataPath, platform, language). Then calls onReset.</summary>
		public static void Reset()
		{
			CoreRuntime.ResetAll();
			CoreCoroutines.ResetAll();
			CoreScenes.ResetAll();
			Time.ResetClock();
			PlayerPrefs.DropCache();
			Application.ResetEvents();
			quitRequested = false;
			lastOpenedUrl = null;
			lock (logLines) logLines.Clear();
			lock (errors) errors.Clear();
			Action handlers = onReset;
			if (handlers != null) handlers();
		}

		// ---------------------------------------------------------------- scenes and building

		/// <summary>Registers a scene builder; build index = registration order (a known name keeps its index).</summary>
		public static void RegisterScene(string name, Action build)
		{
			if (string.IsNullOrEmpty(name)) throw new ArgumentException("A scene needs a name.");
			CoreScenes.Register(name, build);
		}

		/// <summary>Loads a registered scene at once (old scene objects destroyed, deferred construction,
		/// OnLevelWasLoaded). Exceptions thrown by the builder propagate.</summary>
		public static void LoadScene(string name)
		{
			int index = CoreScenes.IndexOf(name);
			if (index < 0) throw new ArgumentException("Scene '" + name + "' is not registered.");
			CoreScenes.LoadNow(index, SceneManagement.LoadSceneMode.Single, null, true);
		}

		public static void LoadScene(int buildIndex)
		{
			if (CoreScenes.NameAt(buildIndex) == null) throw new ArgumentException("No scene with build index " + buildIndex + ".");
			CoreScenes.LoadNow(buildIndex, SceneManagement.LoadSceneMode.Single, null, true);
		}

		/// <summary>Runs build with deferred construction: objects made or activated inside get Awake/OnEnable
		/// only when it returns (in creation order), like a deserialized scene.</summary>
		public static void Build(Action build)
		{
			CoreRuntime.BeginDefer();
			try
			{
				build();
			}
			finally
			{
				CoreRuntime.EndDefer();
			}
		}

		// ---------------------------------------------------------------- frames

		/// <summary>Runs frames of 1/60 s: time, Start (new scripts), FixedUpdate (as often as fixedDeltaTime fits
		/// into the scaled time), Start, Update, invokes and coroutines, LateUpdate, WaitForEndOfFrame, pending
		/// Destroy, web requests, scene loads.</summary>
		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) CoreRuntime.Frame();
		}

		public static void Wait(float seconds)
		{
			Step((int)Math.Round(seconds * 60.0, MidpointRounding.ToEven));
		}

		/// <summary>Steps until condition() is true (checked before each frame); false if maxFrames ran out.</summary>
		public static bool StepUntil(Func<bool> condition, int maxFrames = 36000)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				CoreRuntime.Frame();
			}
			return condition();
		}

		// ---------------------------------------------------------------- objects

		/// <summary>Live objects (not destroyed, prefabs excluded), in creation order.</summary>
		public static IEnumerable<GameObject> AllObjects
		{
			get
			{
				List<GameObject> list = new List<GameObject>();
				foreach (GameObject g in CoreRuntime.LiveObjects())
					if (!g.IsAssetHierarchy) list.Add(g);
				return list;
			}
		}

		/// <summary>The first object active in hierarchy with that name.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in CoreRuntime.LiveObjects())
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		/// <summary>Turns a root object into a prefab asset (it leaves the scene: no more messages).</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			if (go == null) throw new ArgumentNullException("go");
			if (go.transform.m_Parent != null) go.transform.SetParent(null, true);
			bool wasActive = go.activeInHierarchy;
			go.m_IsAsset = true;
			if (wasActive) CoreRuntime.OnActivationChanged(go);
			return go;
		}

		/// <summary>A new prefab asset with these components (none of them gets Awake).</summary>
		public static GameObject Prefab(string name, params Type[] components)
		{
			bool rect = false;
			if (components != null) foreach (Type t in components) if (t == typeof(RectTransform)) rect = true;
			GameObject go = new GameObject(name, rect);
			go.m_IsAsset = true;
			if (components != null)
				foreach (Type t in components)
					if (t != null && !typeof(Transform).IsAssignableFrom(t)) go.AddComponent(t);
			return go;
		}

		public static void Move(GameObject go, Vector3 position)
		{
			go.transform.position = position;
		}

		public static void Move(GameObject go, Vector3 position, Quaternion rotation)
		{
			go.transform.position = position;
			go.transform.rotation = rotation;
		}

		// ---------------------------------------------------------------- pointer input

		static bool Eligible(Component c)
		{
			if (c.m_Destroyed) return false;
			Behaviour b = c as Behaviour;
			return (object)b == null || b.isActiveAndEnabled;
		}

		/// <summary>Like the event system: the first object from go up its parents that has an enabled handler;
		/// each such handler on it gets the event. Returns that object or null.</summary>
		static GameObject ExecuteHierarchy<T>(GameObject go, Action<T> call) where T : class
		{
			for (Transform t = go.transform; t != null; t = t.m_Parent)
			{
				GameObject g = t.m_GameObject;
				if (!g.activeInHierarchy) continue;
				List<T> handlers = new List<T>();
				foreach (Component c in g.m_Components.ToArray())
				{
					T h = c as T;
					if (h != null && Eligible(c)) handlers.Add(h);
				}
				if (handlers.Count == 0) continue;
				foreach (T h in handlers)
				{
					Component hc = (object)h as Component;
					if ((object)hc != null && hc.m_Destroyed) continue;
					try { call(h); }
					catch (Exception e) { Debug.LogException(e); }
				}
				return g;
			}
			return null;
		}

		static Vector2 ScreenPoint(GameObject go)
		{
			Vector3 p = go.transform.position;
			return new Vector2(p.x, p.y);
		}

		static PointerEventData NewPointer(Vector2 position)
		{
			PointerEventData data = new PointerEventData(EventSystem.current);
			data.position = position;
			data.pressPosition = position;
			data.delta = new Vector2(0f, 0f);
			data.button = PointerEventData.InputButton.Left;
			return data;
		}

		static bool CheckActive(GameObject go, string what)
		{
			if (go == null) throw new ArgumentNullException("go");
			if (go.activeInHierarchy) return true;
			Debug.LogWarning("Host." + what + ": '" + go.name + "' is not active; nothing happens.");
			return false;
		}

		public static void PointerDown(GameObject go)
		{
			if (!CheckActive(go, "PointerDown")) return;
			PointerEventData data = NewPointer(ScreenPoint(go));
			ExecuteHierarchy<IPointerDownHandler>(go, h => h.OnPointerDown(data));
		}

		public static void PointerUp(GameObject go)
		{
			if (!CheckActive(go, "PointerUp")) return;
			PointerEventData data = NewPointer(ScreenPoint(go));
			ExecuteHierarchy<IPointerUpHandler>(go, h => h.OnPointerUp(data));
		}

		public static void Click(GameObject go)
		{
			if (!CheckActive(go, "Click")) return;
			PointerEventData data = NewPointer(ScreenPoint(go));
			ExecuteHierarchy<IPointerClickHandler>(go, h => h.OnPointerClick(data));
		}

		/// <summary>Pointer down, up and click on go (each to the handlers of go, or of the nearest parent that
		/// has handlers, as Unity's event system does). Nothing happens when go is not active in hierarchy.</summary>
		public static void Tap(GameObject go)
		{
			if (!CheckActive(go, "Tap")) return;
			PointerEventData data = NewPointer(ScreenPoint(go));
			ExecuteHierarchy<IPointerDownHandler>(go, h => h.OnPointerDown(data));
			if (!go.activeInHierarchy) return;
			ExecuteHierarchy<IPointerUpHandler>(go, h => h.OnPointerUp(data));
			if (!go.activeInHierarchy) return;
			ExecuteHierarchy<IPointerClickHandler>(go, h => h.OnPointerClick(data));
		}

		/// <summary>Pointer down, begin drag at from, one drag event per frame (stepping a frame each) moving to
		/// to, end drag and pointer up (no click).</summary>
		public static void Drag(GameObject go, Vector2 from, Vector2 to, int frames = 10)
		{
			if (!CheckActive(go, "Drag")) return;
			if (frames < 1) frames = 1;
			PointerEventData data = NewPointer(from);
			ExecuteHierarchy<IPointerDownHandler>(go, h => h.OnPointerDown(data));
			ExecuteHierarchy<IBeginDragHandler>(go, h => h.OnBeginDrag(data));
			Vector2 previous = from;
			for (int i = 1; i <= frames; i++)
			{
				float k = (float)i / frames;
				Vector2 p = new Vector2(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k);
				data.delta = new Vector2(p.x - previous.x, p.y - previous.y);
				data.position = p;
				previous = p;
				if (go.activeInHierarchy) ExecuteHierarchy<IDragHandler>(go, h => h.OnDrag(data));
				Step(1);
			}
			data.delta = new Vector2(0f, 0f);
			data.position = to;
			if (!go.activeInHierarchy) return;
			ExecuteHierarchy<IEndDragHandler>(go, h => h.OnEndDrag(data));
			ExecuteHierarchy<IPointerUpHandler>(go, h => h.OnPointerUp(data));
		}

		// ---------------------------------------------------------------- physics events

		static Collider ColliderOf(GameObject go)
		{
			if (go == null) return null;
			Collider c = go.GetComponent<Collider>();
			if (c == null) c = go.GetComponentInChildren<Collider>(true);
			return c;
		}

		// The object itself and, as in Unity, the object of the Rigidbody the collider belongs to.
		static List<GameObject> Receivers(GameObject go)
		{
			List<GameObject> list = new List<GameObject> { go };
			for (Transform t = go.transform; t != null; t = t.m_Parent)
			{
				if (t.m_GameObject.GetComponent<Rigidbody>() == null) continue;
				if (!ReferenceEquals(t.m_GameObject, go)) list.Add(t.m_GameObject);
				break;
			}
			return list;
		}

		static void TrySet(object target, string member, object value)
		{
			if (target == null) return;
			Type t = target.GetType();
			System.Reflection.PropertyInfo p = t.GetProperty(member);
			if (p != null && p.CanWrite && p.PropertyType.IsInstanceOfType(value)) { p.SetValue(target, value); return; }
			System.Reflection.FieldInfo f = t.GetField(member);
			if (f != null && !f.IsInitOnly && f.FieldType.IsInstanceOfType(value)) f.SetValue(target, value);
		}

		/// <summary>OnCollisionEnter(Collision) to the scripts of go (and of its Rigidbody's object): relative
		/// velocity of that magnitude (from other towards go), one contact with thisCollider = go's collider
		/// (or the first in its children) and otherCollider = other's.</summary>
		public static void Collide(GameObject go, GameObject other, float speed)
		{
			if (go == null) throw new ArgumentNullException("go");
			if (!go.activeInHierarchy) return;
			Vector3 a = go.transform.position;
			Vector3 b = other != null ? other.transform.position : a;
			Vector3 dir = a - b;
			float len = (float)Math.Sqrt(dir.x * dir.x + dir.y * dir.y + dir.z * dir.z);
			dir = len > 1e-5f ? dir / len : new Vector3(0f, 0f, 1f);

			Collider thisCollider = ColliderOf(go);
			Collider otherCollider = ColliderOf(other);

			object boxed = new ContactPoint();
			TrySet(boxed, "thisCollider", thisCollider);
			TrySet(boxed, "otherCollider", otherCollider);
			TrySet(boxed, "point", (a + b) * 0.5f);
			TrySet(boxed, "normal", dir);
			ContactPoint contact = (ContactPoint)boxed;

			Collision collision = new Collision();
			collision.relativeVelocity = dir * speed;
			collision.contacts = new ContactPoint[] { contact };
			collision.collider = otherCollider;
			// gameObject/transform/rigidbody: as Unity, those of the other collider's Rigidbody, else of the
			// collider (Collision's own fallback); other itself when it has no collider.
			if ((object)otherCollider == null) collision.gameObject = other;

			foreach (GameObject g in Receivers(go))
				if (g.activeInHierarchy) CoreRuntime.SendMessageToGameObject(g, "OnCollisionEnter", collision);
		}

		/// <summary>OnTriggerEnter / OnTriggerExit(other's collider) to the scripts of go (and of its Rigidbody's object).</summary>
		public static void Trigger(GameObject go, GameObject other, bool enter)
		{
			if (go == null) throw new ArgumentNullException("go");
			if (!go.activeInHierarchy) return;
			Collider otherCollider = ColliderOf(other);
			string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
			foreach (GameObject g in Receivers(go))
			{
				if (!g.activeInHierarchy) continue;
				if ((object)otherCollider != null) CoreRuntime.SendMessageToGameObject(g, message, otherCollider);
				else CoreRuntime.SendMessageToGameObject(g, message, null);
			}
		}

		// ---------------------------------------------------------------- application events

		/// <summary>OnApplicationPause(paused) to every script of an active object.</summary>
		public static void Pause(bool paused)
		{
			CoreRuntime.BroadcastToAll("OnApplicationPause", paused, true);
		}

		/// <summary>OnApplicationQuit to every script of an active object; PlayerPrefs are saved.</summary>
		public static void Quit()
		{
			CoreRuntime.BroadcastToAll("OnApplicationQuit", null, false);
			PlayerPrefs.Save();
		}
	}
}
