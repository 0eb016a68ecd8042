// Stand-in for the Unity engine: UnityEngine.Object (fake null for destroyed objects, Instantiate, Destroy, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSaveInEditor = 4,
		NotEditable = 8,
		DontSaveInBuild = 16,
		DontUnloadUnusedAsset = 32,
		DontSave = 52,
		HideAndDontSave = 61
	}

	/// <summary>
	/// Base of everything the engine knows. A destroyed object compares equal to null and is false as
	/// a bool, as in Unity; the C# reference itself stays valid (so `??` and `is null` see it).
	/// </summary>
	public class Object
	{
		static int s_NextInstanceID;

		internal int m_InstanceID;
		internal string m_Name = "";
		internal bool m_Destroyed;
		internal bool m_PendingDestroy;

		public Object()
		{
			m_InstanceID = ++s_NextInstanceID;
		}

		public string name
		{
			get { return GetNameInternal(); }
			set { SetNameInternal(value); }
		}

		internal virtual string GetNameInternal() { return m_Name; }
		internal virtual void SetNameInternal(string value) { m_Name = value ?? ""; }

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() { return m_InstanceID; }

		public override int GetHashCode() { return m_InstanceID; }

		// Reference equality for collections; == and != carry Unity's null semantics.
		public override bool Equals(object other) { return ReferenceEquals(this, other); }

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

		// ---------------------------------------------------------------- Instantiate

		static void CheckOriginal(Object original)
		{
			if (IsNullOrDestroyed(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
		}

		public static Object Instantiate(Object original)
		{
			CheckOriginal(original);
			return CoreClone.Clone(original, null, false, false, default(Vector3), default(Quaternion));
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return Instantiate(original, parent, false);
		}

		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
		{
			CheckOriginal(original);
			return CoreClone.Clone(original, parent, instantiateInWorldSpace, false, default(Vector3), default(Quaternion));
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			CheckOriginal(original);
			return CoreClone.Clone(original, null, false, true, position, rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			CheckOriginal(original);
			return CoreClone.Clone(original, parent, false, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, parent, false);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return (T)Instantiate((Object)original, parent, worldPositionStays);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation, parent);
		}

		// ---------------------------------------------------------------- Destroy

		/// <summary>Destroys at the end of the current frame (or after t seconds of scaled time).</summary>
		public static void Destroy(Object obj, float t)
		{
			if (IsNullOrDestroyed(obj)) return;
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			CoreRuntime.ScheduleDestroy(obj, t);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (IsNullOrDestroyed(obj)) return;
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			CoreRuntime.DestroyNow(obj, true);
		}

		public static void DestroyImmediate(Object obj)
		{
			DestroyImmediate(obj, false);
		}

		public static void DestroyObject(Object obj, float t = 0f)
		{
			Destroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (IsNullOrDestroyed(target)) return;
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).gameObject;
			if ((object)go == null) return;
			if ((object)go.transform.m_Parent != null)
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			go.SetSceneRecursive(CoreScenes.DontDestroyOnLoadHandle);
		}

		// ---------------------------------------------------------------- Find

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)CoreRuntime.FindObjectOfType(typeof(T), false);
		}

		public static T FindObjectOfType<T>(bool includeInactive) where T : Object
		{
			return (T)CoreRuntime.FindObjectOfType(typeof(T), includeInactive);
		}

		public static Object FindObjectOfType(Type type)
		{
			return CoreRuntime.FindObjectOfType(type, false) as Object;
		}

		public static Object FindObjectOfType(Type type, bool includeInactive)
		{
			return CoreRuntime.FindObjectOfType(type, includeInactive) as Object;
		}

		public static T FindFirstObjectByType<T>() where T : Object
		{
			return FindObjectOfType<T>();
		}

		public static T FindAnyObjectByType<T>() where T : Object
		{
			return FindObjectOfType<T>();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>(false);
		}

		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
		{
			List<object> found = CoreRuntime.FindObjectsOfType(typeof(T), includeInactive);
			T[] result = new T[found.Count];
			for (int i = 0; i < result.Length; i++) result[i] = (T)found[i];
			return result;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return FindObjectsOfType(type, false);
		}

		public static Object[] FindObjectsOfType(Type type, bool includeInactive)
		{
			List<object> found = CoreRuntime.FindObjectsOfType(type, includeInactive);
			List<Object> result = new List<Object>();
			foreach (object o in found) if (o is Object) result.Add((Object)o);
			return result.ToArray();
		}

		// Used by Instantiate for non-hierarchy objects (materials, textures...).
		internal Object ShallowCloneObject()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_InstanceID = ++s_NextInstanceID;
			copy.m_Destroyed = false;
			copy.m_PendingDestroy = false;
			return copy;
		}
	}
}
