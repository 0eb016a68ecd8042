// Stand-in for the Unity engine: GameObject (components, activation, tags, Find, messages).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public enum PrimitiveType
	{
		Sphere = 0,
		Capsule = 1,
		Cylinder = 2,
		Cube = 3,
		Plane = 4,
		Quad = 5
	}

	public sealed class GameObject : Object
	{
		internal Transform m_Transform;
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal string m_Tag = "Untagged";
		internal int m_SceneHandle;
		internal bool m_IsAsset;          // a prefab made by Host.MakePrefab: never live, only cloned
		internal bool m_BeingDestroyed;

		public int layer { get; set; }
		public bool isStatic { get; set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, HasRectTransform(components))
		{
			if (components == null) return;
			foreach (Type t in components)
			{
				if (t == null || typeof(Transform).IsAssignableFrom(t)) continue;
				AddComponent(t);
			}
		}

		internal GameObject(string name, bool rectTransform)
		{
			m_Name = name ?? "";
			m_SceneHandle = CoreScenes.CurrentBuildHandle;
			Transform t = rectTransform ? (Transform)CoreRuntime.ConstructComponent(typeof(RectTransform), this)
				: (Transform)CoreRuntime.ConstructComponent(typeof(Transform), this);
			m_Transform = t;
			m_Components.Add(t);
			CoreRuntime.RegisterGameObject(this);
		}

		static bool HasRectTransform(Type[] components)
		{
			if (components == null) return false;
			foreach (Type t in components)
				if (t == typeof(RectTransform)) return true;
			return false;
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			return new GameObject(type.ToString());
		}

		public GameObject gameObject { get { return this; } }

		public Transform transform { get { return m_Transform; } }

		public string tag
		{
			get { return m_Tag; }
			set { m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
		}

		public bool CompareTag(string tag) { return m_Tag == tag; }

		public Scene scene { get { return CoreScenes.GetScene(m_SceneHandle); } }

		internal void SetSceneRecursive(int handle)
		{
			m_SceneHandle = handle;
			foreach (Transform child in m_Transform.m_Children) child.m_GameObject.SetSceneRecursive(handle);
		}

		internal bool IsAssetHierarchy
		{
			get
			{
				Transform t = m_Transform;
				while (t.m_Parent != null) t = t.m_Parent;
				return t.m_GameObject.m_IsAsset;
			}
		}

		// ---------------------------------------------------------------- activation

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed) return false;
				Transform t = m_Transform;
				while (true)
				{
					GameObject g = t.m_GameObject;
					if (!g.m_ActiveSelf) return false;
					if (t.m_Parent == null) return !g.m_IsAsset;
					t = t.m_Parent;
				}
			}
		}

		[Obsolete("use activeSelf / activeInHierarchy / SetActive")]
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (m_Destroyed || m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			CoreRuntime.OnActivationChanged(this);
		}

		// ---------------------------------------------------------------- components

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == null) throw new ArgumentNullException("componentType");
			if (m_Destroyed)
			{
				Debug.LogError("Can't add component '" + componentType.Name + "' to a destroyed GameObject.");
				return null;
			}
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
					ReplaceTransformWithRectTransform();
				else if (!componentType.IsInstanceOfType(m_Transform))
				{
					Debug.LogError("Can't add component '" + componentType.Name + "' to " + name + " because such a component is already added to the game object!");
					return null;
				}
				return m_Transform;
			}
			if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType.IsInterface
				|| componentType.ContainsGenericParameters)
			{
				Debug.LogError("AddComponent asking for invalid type '" + componentType.FullName + "'");
				return null;
			}
			// [RequireComponent] dependencies come first, as in Unity.
			foreach (object a in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				RequireComponent req = (RequireComponent)a;
				foreach (Type r in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
				{
					if (r == null || r == componentType) continue;
					if (GetComponent(r) != null) continue;
					if (r.IsAbstract || r.IsInterface) continue;
					AddComponent(r);
				}
			}
			if (CoreRuntime.NeedsRectTransform(componentType) && !(m_Transform is RectTransform))
				ReplaceTransformWithRectTransform();

			Component c = CoreRuntime.ConstructComponent(componentType, this);
			if ((object)c == null) return null;
			m_Components.Add(c);
			CoreRuntime.OnComponentAdded(c);
			return c;
		}

		/// <summary>UI components need a RectTransform: the Transform is swapped, keeping hierarchy and values.</summary>
		internal void ReplaceTransformWithRectTransform()
		{
			Transform old = m_Transform;
			if (old is RectTransform) return;
			Vector3 localPosition = old.localPosition;
			RectTransform rt = (RectTransform)CoreRuntime.ConstructComponent(typeof(RectTransform), this);
			rt.m_Parent = old.m_Parent;
			rt.m_Children = old.m_Children;
			foreach (Transform child in rt.m_Children) child.m_Parent = rt;
			if (rt.m_Parent != null)
			{
				int index = rt.m_Parent.m_Children.IndexOf(old);
				if (index >= 0) rt.m_Parent.m_Children[index] = rt;
			}
			rt.m_LocalRotation = old.m_LocalRotation;
			rt.m_LocalScale = old.m_LocalScale;
			rt.localPosition = localPosition;
			m_Components[0] = rt;
			m_Transform = rt;
			old.m_Children = new List<Transform>();
			old.m_Parent = null;
			old.m_Destroyed = true;
		}

		static bool Matches(Type type, Component c)
		{
			return !c.m_Destroyed && type.IsInstanceOfType(c);
		}

		public Component GetComponent(Type type)
		{
			if (type == null) return null;
			for (int i = 0; i < m_Components.Count; i++)
				if (Matches(type, m_Components[i])) return m_Components[i];
			return null;
		}

		public T GetComponent<T>()
		{
			for (int i = 0; i < m_Components.Count; i++)
			{
				Component c = m_Components[i];
				if (!c.m_Destroyed && c is T) return (T)(object)c;
			}
			return default(T);
		}

		public Component GetComponent(string type)
		{
			for (int i = 0; i < m_Components.Count; i++)
			{
				Component c = m_Components[i];
				if (c.m_Destroyed) continue;
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type || t.FullName == type) return c;
			}
			return null;
		}

		public bool TryGetComponent<T>(out T component)
		{
			component = GetComponent<T>();
			return component != null;
		}

		public bool TryGetComponent(Type type, out Component component)
		{
			component = GetComponent(type);
			return (object)component != null;
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> result = new List<Component>();
			foreach (Component c in m_Components) if (Matches(type, c)) result.Add(c);
			return result.ToArray();
		}

		public T[] GetComponents<T>()
		{
			List<T> result = new List<T>();
			GetComponents(result);
			return result.ToArray();
		}

		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			foreach (Component c in m_Components) if (!c.m_Destroyed && c is T) results.Add((T)(object)c);
		}

		public void GetComponents(Type type, List<Component> results)
		{
			results.Clear();
			foreach (Component c in m_Components) if (Matches(type, c)) results.Add(c);
		}

		// Depth first, parent before children; inactive objects are skipped unless asked for.
		internal void CollectInChildren(Type type, bool includeInactive, List<Component> results, bool firstOnly)
		{
			if (!includeInactive && !activeInHierarchy) return;
			CollectInChildrenRec(m_Transform, type, includeInactive, results, firstOnly);
		}

		static bool CollectInChildrenRec(Transform t, Type type, bool includeInactive, List<Component> results, bool firstOnly)
		{
			GameObject g = t.m_GameObject;
			if (g.m_Destroyed) return false;
			if (!includeInactive && !g.m_ActiveSelf) return false;
			foreach (Component c in g.m_Components)
			{
				if (Matches(type, c))
				{
					results.Add(c);
					if (firstOnly) return true;
				}
			}
			for (int i = 0; i < t.m_Children.Count; i++)
				if (CollectInChildrenRec(t.m_Children[i], type, includeInactive, results, firstOnly)) return true;
			return false;
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			List<Component> r = new List<Component>(1);
			CollectInChildren(type, includeInactive, r, true);
			return r.Count > 0 ? r[0] : null;
		}

		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			Component c = GetComponentInChildren(typeof(T), includeInactive);
			return (object)c == null ? default(T) : (T)(object)c;
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> r = new List<Component>();
			CollectInChildren(type, includeInactive, r, false);
			return r.ToArray();
		}

		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> r = new List<Component>();
			CollectInChildren(typeof(T), includeInactive, r, false);
			T[] result = new T[r.Count];
			for (int i = 0; i < r.Count; i++) result[i] = (T)(object)r[i];
			return result;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			results.Clear();
			results.AddRange(GetComponentsInChildren<T>(includeInactive));
		}

		public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }

		public Component GetComponentInParent(Type type, bool includeInactive)
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				GameObject g = t.m_GameObject;
				if (!includeInactive && !g.activeInHierarchy) continue;
				Component c = g.GetComponent(type);
				if ((object)c != null) return c;
			}
			return null;
		}

		public Component GetComponentInParent(Type type) { return GetComponentInParent(type, false); }

		public T GetComponentInParent<T>(bool includeInactive)
		{
			Component c = GetComponentInParent(typeof(T), includeInactive);
			return (object)c == null ? default(T) : (T)(object)c;
		}

		public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }

		public Component[] GetComponentsInParent(Type type, bool includeInactive)
		{
			List<Component> r = new List<Component>();
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				GameObject g = t.m_GameObject;
				if (!includeInactive && !g.activeInHierarchy) continue;
				foreach (Component c in g.m_Components) if (Matches(type, c)) r.Add(c);
			}
			return r.ToArray();
		}

		public Component[] GetComponentsInParent(Type type) { return GetComponentsInParent(type, false); }

		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			Component[] r = GetComponentsInParent(typeof(T), includeInactive);
			T[] result = new T[r.Length];
			for (int i = 0; i < r.Length; i++) result[i] = (T)(object)r[i];
			return result;
		}

		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }

		// ---------------------------------------------------------------- messages

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>To every script of this object, enabled or not; nothing for an inactive object (as Unity).</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			bool received = CoreRuntime.SendMessageToGameObject(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			List<GameObject> chain = new List<GameObject>();
			for (Transform t = m_Transform; t != null; t = t.m_Parent) chain.Add(t.m_GameObject);
			foreach (GameObject g in chain)
				if (g.activeInHierarchy && CoreRuntime.SendMessageToGameObject(g, methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool received = false;
			List<GameObject> all = new List<GameObject>();
			CoreRuntime.CollectSubtree(m_Transform, all);
			foreach (GameObject g in all)
				if (g.activeInHierarchy && CoreRuntime.SendMessageToGameObject(g, methodName, parameter)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		// ---------------------------------------------------------------- finding objects

		/// <summary>First active object with that name; "a/b" walks a path ("/a/b": a must be a root).</summary>
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject g in CoreRuntime.LiveObjects())
			{
				if (!g.activeInHierarchy) continue;
				if (PathMatches(g, parts, rooted)) return g;
			}
			return null;
		}

		static bool PathMatches(GameObject g, string[] parts, bool rooted)
		{
			Transform t = g.m_Transform;
			for (int i = parts.Length - 1; i >= 0; i--)
			{
				if (t == null || t.m_GameObject.name != parts[i]) return false;
				t = t.m_Parent;
			}
			return !rooted || t == null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject g in CoreRuntime.LiveObjects())
				if (g.m_Tag == tag && g.activeInHierarchy) return g;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> r = new List<GameObject>();
			foreach (GameObject g in CoreRuntime.LiveObjects())
				if (g.m_Tag == tag && g.activeInHierarchy) r.Add(g);
			return r.ToArray();
		}
	}
}
