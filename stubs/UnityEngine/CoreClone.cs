// Stand-in for the Unity engine: Instantiate (hierarchy cloning, serialized-field copy, reference remapping).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	// Copies a GameObject hierarchy: serialized fields (public or [SerializeField], base classes too) of
	// serializable kinds, deep-copied; for the engine stand-ins' own types also auto-property backing fields.
	// References to objects inside the copied hierarchy point at the copies; other fields keep initializers.
	internal static class CoreClone
	{
		const int MaxDepth = 10;
		const BindingFlags DeclaredFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly object Skip = new object();

		internal static Object Clone(Object original, Transform parent)
		{
			GameObject srcRoot = original as GameObject;
			// Only a GameObject or a Component can be copied here, because any other Object fails
			// the cast to Component; Unity's Instantiate also copies other Objects such as
			// ScriptableObjects.
			if ((object)srcRoot == null) srcRoot = ((Component)original).m_GameObject;

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> created = new List<GameObject>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();

			CoreRuntime.s_DeferDepth++;
			GameObject dstRoot;
			try
			{
				dstRoot = CreateTree(srcRoot, null, map, created, pairs);
				foreach (KeyValuePair<Component, Component> p in pairs)
					CopyFieldsInto(p.Key, p.Value, p.Key.GetType(), map, 0, false);
				dstRoot.m_Name = srcRoot.name + "(Clone)";
				// Without a parent the copy keeps the original's world pose; under a parent, its local values.
				Transform srcT = srcRoot.m_Transform;
				Transform dt = dstRoot.m_Transform;
				if (!Object.IsNullOrDestroyed(parent)) dt.SetParent(parent, false);
				else if (srcT.m_Parent != null)
				{
					dt.localPosition = srcT.position;
					dt.m_LocalRotation = srcT.rotation;
					dt.m_LocalScale = srcT.lossyScale;
				}
			}
			finally
			{
				CoreRuntime.EndDefer(created);
			}
			return map[original];
		}

		static GameObject CreateTree(GameObject src, Transform dstParent, Dictionary<Object, Object> map,
			List<GameObject> created, List<KeyValuePair<Component, Component>> pairs)
		{
			Transform st = src.m_Transform;
			GameObject dst = new GameObject(src.name, st is RectTransform);
			created.Add(dst);
			map[src] = dst;
			dst.m_ActiveSelf = src.m_ActiveSelf;
			dst.m_Tag = src.m_Tag;
			dst.layer = src.layer;

			Transform dt = dst.m_Transform;
			map[st] = dt;
			if (dstParent != null)
			{
				dt.m_Parent = dstParent;
				dstParent.m_Children.Add(dt);
			}
			dt.m_LocalPosition = st.m_LocalPosition;
			dt.m_LocalRotation = st.m_LocalRotation;
			dt.m_LocalScale = st.m_LocalScale;
			RectTransform srt = st as RectTransform;
			if (srt != null)
			{
				RectTransform drt = (RectTransform)dt;
				drt.m_AnchorMin = srt.m_AnchorMin;
				drt.m_AnchorMax = srt.m_AnchorMax;
				drt.m_Pivot = srt.m_Pivot;
				drt.m_SizeDelta = srt.m_SizeDelta;
				drt.m_AnchoredPosition = srt.m_AnchoredPosition;
			}

			for (int i = 1; i < src.m_Components.Count; i++)
			{
				Component sc = src.m_Components[i];
				if (sc.m_Destroyed) continue;
				Component dc = CoreRuntime.ConstructComponent(sc.GetType(), dst);
				if ((object)dc == null) continue;
				dst.m_Components.Add(dc);
				Behaviour sb = sc as Behaviour;
				if (sb != null) ((Behaviour)dc).m_Enabled = sb.m_Enabled;
				map[sc] = dc;
				pairs.Add(new KeyValuePair<Component, Component>(sc, dc));
			}

			foreach (Transform child in st.m_Children.ToArray())
			{
				if (child.m_Destroyed || child.m_GameObject.m_Destroyed) continue;
				CreateTree(child.m_GameObject, dt, map, created, pairs);
			}
			return dst;
		}

		static bool IsEngineType(Type t)
		{
			return t.Assembly == typeof(Object).Assembly;
		}

		static bool IsSerializedField(FieldInfo f, bool engine)
		{
			if (f.IsLiteral || f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) return true;
			return engine && f.Name.EndsWith(">k__BackingField");
		}

		static bool IsSerializableClass(Type t, bool engineRules)
		{
			if (t.IsAbstract || t.IsInterface) return false;
			// Framework collections and helpers (Dictionary, HashSet...) are not serialized, as in Unity.
			string asm = t.Assembly.GetName().Name;
			if (t.Assembly == typeof(object).Assembly || asm.StartsWith("System.") || asm == "netstandard") return false;
			return t.IsDefined(typeof(SerializableAttribute), false) || (engineRules && IsEngineType(t));
		}

		// A copy of one serialized value; Skip when the kind is not serialized.
		static object CopyValue(object value, Dictionary<Object, Object> map, int depth, bool engineRules)
		{
			// A null field stays null in the copy here. Unity's serializer writes a null array,
			// List or serializable-class field as an empty one, so Unity's copy holds an empty
			// instance instead.
			if (value == null) return null;
			if (value is Delegate) return Skip;
			Object uo = value as Object;
			if ((object)uo != null)
			{
				Object mapped;
				return map.TryGetValue(uo, out mapped) ? mapped : uo;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || value is decimal) return value;
			if (t.IsValueType)
			{
				// Boxed copy, with its reference fields copied/remapped in place.
				object box = RuntimeHelpers.GetObjectValue(value);
				CopyFieldsInto(value, box, t, map, depth + 1, engineRules);
				return box;
			}
			if (depth >= MaxDepth) return Skip;
			if (t.IsArray)
			{
				if (t.GetArrayRank() != 1) return engineRules ? ((Array)value).Clone() : Skip;
				Array src = (Array)value;
				Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++)
				{
					object c = CopyValue(src.GetValue(i), map, depth + 1, engineRules);
					if (!ReferenceEquals(c, Skip)) dst.SetValue(c, i);
				}
				return dst;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList dst = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
				{
					object c = CopyValue(item, map, depth + 1, engineRules);
					dst.Add(ReferenceEquals(c, Skip) ? null : c);
				}
				return dst;
			}
			if (t.IsClass && IsSerializableClass(t, engineRules))
			{
				object dst = CreateInstance(t);
				if (dst == null) return Skip;
				CopyFieldsInto(value, dst, t, map, depth + 1, engineRules);
				return dst;
			}
			return Skip;
		}

		// The engine's own base classes have no serialized fields besides hideFlags.
		static void CopyFieldsInto(object src, object dst, Type type, Dictionary<Object, Object> map, int depth, bool engineRules)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			{
				bool engine = engineRules || IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(DeclaredFields))
				{
					if (f.IsStatic || !IsSerializedField(f, engine)) continue;
					object c = CopyValue(f.GetValue(src), map, depth, engine);
					if (!ReferenceEquals(c, Skip)) f.SetValue(dst, c);
				}
			}
		}

		static object CreateInstance(Type t)
		{
			try
			{
				return Activator.CreateInstance(t, true);
			}
			catch (MissingMethodException)
			{
				return RuntimeHelpers.GetUninitializedObject(t);
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
