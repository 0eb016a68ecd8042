// Stand-in for the Unity engine: UnityEngine.Object (fake null for destroyed objects, Instantiate, Destroy, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1
	}

	// A destroyed object compares equal to null and is false as a bool, as in Unity.
	public class Object
	{
		internal string m_Name = "";
		internal bool m_Destroyed;
		internal bool m_PendingDestroy;

		public string name
		{
			get { return GetNameInternal(); }
			set { SetNameInternal(value); }
		}

		internal virtual string GetNameInternal() { return m_Name; }
		internal virtual void SetNameInternal(string value) { m_Name = value ?? ""; }

		public HideFlags hideFlags { get; set; }

		/// <summary>
		/// Equals compares references only here, so a destroyed object does not equal null. Unity's
		/// Equals uses the same null-or-destroyed test as the == operator.
		/// </summary>
		public override bool Equals(object other) { return ReferenceEquals(this, other); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString()
		{
			if (m_Destroyed) return "null";
			return name + " (" + GetType().FullName + ")";
		}

		internal static bool IsNullOrDestroyed(Object o)
		{
			return (object)o == null || o.m_Destroyed;
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNullOrDestroyed(exists);
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNullOrDestroyed(x);
			bool yNull = IsNullOrDestroyed(y);
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static Object Instantiate(Object original)
		{
			return Instantiate(original, null);
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			if (IsNullOrDestroyed(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			return CoreClone.Clone(original, parent);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, parent);
		}

		// At the end of the current frame.
		public static void Destroy(Object obj)
		{
			if (IsNullOrDestroyed(obj)) return;
			CoreRuntime.ScheduleDestroy(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNullOrDestroyed(obj)) return;
			CoreRuntime.DestroyNow(obj, true);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (IsNullOrDestroyed(target)) return;
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).gameObject;
			// A non-root object is ignored silently here. Unity logs a warning that
			// DontDestroyOnLoad works only for root GameObjects.
			if ((object)go == null || (object)go.transform.m_Parent != null) return;
			go.m_DontDestroyOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			List<Object> found = CoreRuntime.FindObjectsOfType(typeof(T), true);
			return found.Count > 0 ? (T)found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<Object> found = CoreRuntime.FindObjectsOfType(typeof(T), false);
			T[] result = new T[found.Count];
			for (int i = 0; i < result.Length; i++) result[i] = (T)found[i];
			return result;
		}
	}
}
