// Stand-in for the Unity engine: GameObject (components, activation, tags, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal Transform m_Transform;
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal string m_Tag = "Untagged";
		internal bool m_DontDestroyOnLoad;   // read on root objects only
		internal bool m_BeingDestroyed;

		/// <summary>
		/// Any int is kept as the layer here. Unity accepts only layers 0 to 31 and reports an
		/// error for any other value.
		/// </summary>
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
		{
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		internal GameObject(string name, bool rectTransform)
		{
			m_Name = name ?? "";
			m_Transform = (Transform)CoreRuntime.ConstructComponent(rectTransform ? typeof(RectTransform) : typeof(Transform), this);
			m_Components.Add(m_Transform);
			CoreRuntime.RegisterGameObject(this);
		}

		public GameObject gameObject { get { return this; } }

		public Transform transform { get { return m_Transform; } }

		public string tag
		{
			get { return m_Tag; }
			// Any string is kept as the tag here, and null or empty becomes Untagged. Unity throws
			// for a tag that is not defined in its tag manager.
			set { m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
		}

		/// <summary>
		/// This is a plain string comparison. Unity also reports an error when the tag is not
		/// defined.
		/// </summary>
		public bool CompareTag(string tag) { return m_Tag == tag; }

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed) return false;
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_Destroyed || m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			CoreRuntime.OnActivationChanged(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (m_Destroyed) return null;
			if (componentType == typeof(RectTransform)) ReplaceTransformWithRectTransform();
			if (typeof(Transform).IsAssignableFrom(componentType)) return m_Transform;
			// [RequireComponent] dependencies come first, as in Unity.
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.m_Type != componentType && GetComponent(req.m_Type) == null) AddComponent(req.m_Type);
			if (NeedsRectTransform(componentType)) ReplaceTransformWithRectTransform();

			Component c = CoreRuntime.ConstructComponent(componentType, this);
			if ((object)c == null) return null;
			m_Components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null) CoreRuntime.SyncBehaviour(mb);
			return c;
		}

		static bool NeedsRectTransform(Type type)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				string n = t.FullName;
				if (n == "UnityEngine.UI.Graphic" || n == "UnityEngine.EventSystems.UIBehaviour" || n == "UnityEngine.Canvas")
					return true;
			}
			return false;
		}

		// UI components need a RectTransform: the Transform is swapped, keeping hierarchy and values.
		void ReplaceTransformWithRectTransform()
		{
			Transform old = m_Transform;
			if (old is RectTransform) return;
			RectTransform rt = (RectTransform)CoreRuntime.ConstructComponent(typeof(RectTransform), this);
			rt.m_Parent = old.m_Parent;
			rt.m_Children = old.m_Children;
			foreach (Transform child in rt.m_Children) child.m_Parent = rt;
			if (rt.m_Parent != null) rt.m_Parent.m_Children[rt.m_Parent.m_Children.IndexOf(old)] = rt;
			rt.m_LocalRotation = old.m_LocalRotation;
			rt.m_LocalScale = old.m_LocalScale;
			rt.localPosition = old.localPosition;
			m_Components[0] = rt;
			m_Transform = rt;
			old.m_Destroyed = true;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>()
		{
			List<T> result = new List<T>();
			foreach (Component c in m_Components) if (!c.m_Destroyed && c is T) result.Add((T)(object)c);
			return result.ToArray();
		}

		// Depth first, parent before children; inactive objects are skipped unless asked for.
		static void CollectInChildren(Transform t, Type type, bool includeInactive, List<Component> results)
		{
			GameObject g = t.m_GameObject;
			if (g.m_Destroyed || (!includeInactive && !g.m_ActiveSelf)) return;
			foreach (Component c in g.m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) results.Add(c);
			foreach (Transform child in t.m_Children) CollectInChildren(child, type, includeInactive, results);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> r = new List<Component>();
			if (includeInactive || activeInHierarchy) CollectInChildren(m_Transform, typeof(T), includeInactive, r);
			T[] result = new T[r.Count];
			for (int i = 0; i < r.Count; i++) result[i] = (T)(object)r[i];
			return result;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				if (!t.m_GameObject.activeInHierarchy) continue;
				Component c = t.m_GameObject.GetComponent(typeof(T));
				if ((object)c != null) return (T)(object)c;
			}
			return default(T);
		}

		// To every script of this object, enabled or not; nothing for an inactive object (as Unity).
		public void SendMessage(string methodName, object value = null)
		{
			if (activeInHierarchy && !CoreRuntime.SendMessageToGameObject(this, methodName, value))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
