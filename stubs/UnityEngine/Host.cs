// Stand-in for the Unity engine: Host, the stand-in's own driver for example/ and tests (frames, scenes, input, physics events).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Host
	{
		public static bool logToConsole = true;
		public static string lastOpenedUrl;
		public static bool quitRequested;

		// Every line printed through Debug (and OpenURL/ExternalEval) since the last Reset.
		public static readonly List<string> logLines = new List<string>();

		public static event Action onReset;

		internal static void Print(string line)
		{
			logLines.Add(line);
			if (logToConsole) Console.Out.WriteLine(line);
		}

		// Destroys every object without messages and clears scenes, coroutines, invokes, time and logs; keeps
		// Application settings (persistentDataPath, platform, language). Then calls onReset.
		public static void Reset()
		{
			CoreRuntime.ResetAll();
			CoreCoroutines.ResetAll();
			CoreScenes.ResetAll();
			Time.ResetClock();
			PlayerPrefs.DropCache();
			quitRequested = false;
			lastOpenedUrl = null;
			logLines.Clear();
			if (onReset != null) onReset();
		}

		// Build index = registration order.
		public static void RegisterScene(string name, Action build)
		{
			CoreScenes.s_Registered.Add(new KeyValuePair<string, Action>(name, build));
		}

		// Loads a registered scene at once (old scene objects destroyed, deferred construction, OnLevelWasLoaded).
		public static void LoadScene(string name)
		{
			int index = CoreScenes.IndexOf(name);
			if (index < 0) throw new ArgumentException("Scene '" + name + "' is not registered.");
			CoreScenes.LoadNow(index);
		}

		// Objects made or activated inside get Awake/OnEnable only when it returns (in creation order).
		public static void Build(Action build)
		{
			CoreRuntime.s_DeferDepth++;
			try
			{
				build();
			}
			finally
			{
				CoreRuntime.EndDefer(null);
			}
		}

		// Frames of 1/60 s: time, Start (new scripts), FixedUpdate (as often as fixedDeltaTime fits into the
		// scaled time), Start, Update, invokes and coroutines, LateUpdate, pending Destroy, web requests, scene loads.
		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) CoreRuntime.Frame();
		}

		public static void Wait(float seconds)
		{
			Step((int)Math.Round(seconds * 60.0));
		}

		// Steps until condition() is true (checked before each frame); false if maxFrames ran out.
		public static bool StepUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames && !condition(); i++) CoreRuntime.Frame();
			return condition();
		}

		// Live objects in creation order.
		public static IEnumerable<GameObject> AllObjects
		{
			get { return CoreRuntime.SnapshotObjects(); }
		}

		// The first object active in hierarchy with that name.
		public static GameObject Find(string name)
		{
			return CoreRuntime.SnapshotObjects().Find(g => g.name == name && g.activeInHierarchy);
		}

		// Like the event system: the first object from go up its parents that has enabled handlers gets the event.
		static void Execute<T>(GameObject go, Action<T> call) where T : class
		{
			for (Transform t = go.transform; t != null; t = t.m_Parent)
			{
				List<T> handlers = new List<T>();
				foreach (Component c in t.m_GameObject.m_Components)
				{
					Behaviour b = c as Behaviour;
					if (c is T && !c.m_Destroyed && ((object)b == null || b.isActiveAndEnabled)) handlers.Add(c as T);
				}
				if (handlers.Count == 0) continue;
				foreach (T h in handlers)
				{
					try { call(h); }
					catch (Exception e) { Debug.LogException(e); }
				}
				return;
			}
		}

		static PointerEventData NewPointer(Vector2 position)
		{
			PointerEventData data = new PointerEventData(EventSystem.current);
			data.position = position;
			data.pressPosition = position;
			data.button = PointerEventData.InputButton.Left;
			return data;
		}

		// Pointer down, up and click on go. Nothing happens when go is not active in hierarchy.
		public static void Tap(GameObject go)
		{
			Vector3 p = go.transform.position;
			PointerEventData data = NewPointer(new Vector2(p.x, p.y));
			if (go.activeInHierarchy) Execute<IPointerDownHandler>(go, h => h.OnPointerDown(data));
			if (go.activeInHierarchy) Execute<IPointerUpHandler>(go, h => h.OnPointerUp(data));
			if (go.activeInHierarchy) Execute<IPointerClickHandler>(go, h => h.OnPointerClick(data));
		}

		// Pointer down, begin drag at from, one drag event per frame (stepping a frame each) moving to to,
		// end drag and pointer up (no click).
		public static void Drag(GameObject go, Vector2 from, Vector2 to, int frames = 10)
		{
			if (!go.activeInHierarchy) return;
			PointerEventData data = NewPointer(from);
			Execute<IPointerDownHandler>(go, h => h.OnPointerDown(data));
			Execute<IBeginDragHandler>(go, h => h.OnBeginDrag(data));
			for (int i = 1; i <= frames; i++)
			{
				float k = (float)i / frames;
				Vector2 p = new Vector2(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k);
				data.delta = new Vector2(p.x - data.position.x, p.y - data.position.y);
				data.position = p;
				if (go.activeInHierarchy) Execute<IDragHandler>(go, h => h.OnDrag(data));
				Step(1);
			}
			data.delta = new Vector2(0f, 0f);
			if (!go.activeInHierarchy) return;
			Execute<IEndDragHandler>(go, h => h.OnEndDrag(data));
			Execute<IPointerUpHandler>(go, h => h.OnPointerUp(data));
		}

		static Collider ColliderOf(GameObject go)
		{
			if (go == null) return null;
			Collider c = go.GetComponent<Collider>();
			return c != null ? c : go.GetComponentInChildren<Collider>();
		}

		// A message to go's scripts and, as in Unity, to those of the object of the Rigidbody go belongs to.
		static void SendPhysics(GameObject go, string message, object arg)
		{
			if (!go.activeInHierarchy) return;
			CoreRuntime.SendMessageToGameObject(go, message, arg);
			for (Transform t = go.transform; t != null; t = t.m_Parent)
			{
				if (t.GetComponent<Rigidbody>() == null) continue;
				if (t.m_GameObject != go) CoreRuntime.SendMessageToGameObject(t.m_GameObject, message, arg);
				return;
			}
		}

		// OnCollisionEnter: relative velocity of that magnitude (from other towards go), one contact with
		// thisCollider = go's collider (or the first in its children) and otherCollider = other's.
		public static void Collide(GameObject go, GameObject other, float speed)
		{
			Vector3 a = go.transform.position;
			Vector3 b = other != null ? other.transform.position : a;
			Vector3 dir = a - b;
			dir = dir.magnitude > 1e-5f ? dir.normalized : new Vector3(0f, 0f, 1f);
			Collider otherCollider = ColliderOf(other);
			Collision collision = new Collision();
			collision.relativeVelocity = dir * speed;
			ContactPoint contact = new ContactPoint { point = (a + b) * 0.5f, normal = dir, thisCollider = ColliderOf(go), otherCollider = otherCollider };
			collision.contacts = new ContactPoint[] { contact };
			collision.collider = otherCollider;
			if ((object)otherCollider == null) collision.gameObject = other;
			SendPhysics(go, "OnCollisionEnter", collision);
		}

		// OnTriggerEnter / OnTriggerExit(other's collider).
		public static void Trigger(GameObject go, GameObject other, bool enter)
		{
			SendPhysics(go, enter ? "OnTriggerEnter" : "OnTriggerExit", ColliderOf(other));
		}

		// OnApplicationPause(paused) to every script of an active object.
		public static void Pause(bool paused)
		{
			CoreRuntime.BroadcastToAll("OnApplicationPause", paused);
		}

		// OnApplicationQuit to every script of an active object; PlayerPrefs are saved.
		public static void Quit()
		{
			CoreRuntime.BroadcastToAll("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}
	}
}
