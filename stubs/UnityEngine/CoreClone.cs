// Stand-in for the Unity engine: Instantiate (hierarchy cloning, serialized-field copy, reference remapping).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Copies a GameObject hierarchy. Serialized fields are copied, as in Unity: public or [SerializeField]
	/// fields (base classes too), not [NonSerialized], not readonly, of serializable kinds (primitives, strings,
	/// enums, structs, Unity objects, arrays, List&lt;T&gt;, [Serializable] classes, deep-copied). For the engine
	/// stand-ins' own types (this assembly) the backing fields of auto-properties count as serialized too, and
	/// their plain classes are deep-copied without [Serializable]. References to objects inside the copied
	/// hierarchy point at the copies; others stay. Other fields keep the fresh component's initializers.
	/// </summary>
	internal static class CoreClone
	{
		const int MaxDepth = 10;
		const BindingFlags DeclaredFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly Assembly s_EngineAssembly = typeof(Object).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> s_FieldCache = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, bool> s_PlainStructCache = new Dictionary<Type, bool>();
		static readonly object Skip = new object();

		static readonly HashSet<Type> s_CoreTypes = new HashSet<Type> {
			typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour),
			typeof(Transform), typeof(RectTransform), typeof(GameObject)
		};

		internal static Object Clone(Object original, Transform parent, bool worldPositionStays, bool setPose, Vector3 position, Quaternion rotation)
		{
			GameObject srcRoot = original as GameObject;
			if ((object)srcRoot == null && original is Component) srcRoot = ((Component)original).m_GameObject;
			if ((object)srcRoot == null)
			{
				Object copy = original.ShallowCloneObject();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> created = new List<GameObject>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();

			CoreRuntime.BeginDefer();
			GameObject dstRoot;
			try
			{
				dstRoot = CreateTree(srcRoot, null, map, created, pairs);
				foreach (KeyValuePair<Component, Component> p in pairs) CopyComponent(p.Key, p.Value, map);
				dstRoot.m_Name = srcRoot.name + "(Clone)";
				// The copy starts with the original's local values. Without a parent (or in world space) it
				// keeps the original's world pose, as in Unity; under a parent otherwise, its local values.
				bool hasParent = (object)parent != null && !parent.m_Destroyed;
				Transform srcT = srcRoot.m_Transform;
				if (srcT.m_Parent != null && (!hasParent || worldPositionStays))
				{
					Transform dt = dstRoot.m_Transform;
					dt.localPosition = srcT.position;
					dt.m_LocalRotation = srcT.rotation;
					dt.m_LocalScale = srcT.lossyScale;
				}
				if (hasParent) dstRoot.m_Transform.SetParent(parent, worldPositionStays);
				if (setPose)
				{
					dstRoot.m_Transform.position = position;
					dstRoot.m_Transform.rotation = rotation;
				}
			}
			finally
			{
				CoreRuntime.s_DeferDepth--;
			}
			if (CoreRuntime.s_DeferDepth == 0) CoreRuntime.SyncObjects(created);

			Object result;
			if (!map.TryGetValue(original, out result)) result = dstRoot;
			return result;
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
			dst.isStatic = src.isStatic;
			dst.hideFlags = src.hideFlags;

			Transform dt = dst.m_Transform;
			map[st] = dt;
			if (dstParent != null)
			{
				dt.m_Parent = dstParent;
				dstParent.m_Children.Add(dt);
				dst.m_SceneHandle = dstParent.m_GameObject.m_SceneHandle;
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
			pairs.Add(new KeyValuePair<Component, Component>(st, dt));

			for (int i = 1; i < src.m_Components.Count; i++)
			{
				Component sc = src.m_Components[i];
				if (sc.m_Destroyed) continue;
				Component dc = CoreRuntime.ConstructComponent(sc.GetType(), dst);
				if ((object)dc == null) continue;
				dst.m_Components.Add(dc);
				Behaviour sb = sc as Behaviour;
				if (sb != null) ((Behaviour)dc).m_Enabled = sb.m_Enabled;
				dc.hideFlags = sc.hideFlags;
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

		static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in FieldsToCopy(src.GetType()))
			{
				object value = f.GetValue(src);
				object copy = CopyValue(value, f.FieldType, map, 0, IsEngineType(f.DeclaringType));
				if (ReferenceEquals(copy, Skip)) continue;
				f.SetValue(dst, copy);
			}
		}

		static bool IsEngineType(Type t)
		{
			return t.Assembly == s_EngineAssembly;
		}

		/// <summary>The fields copied for a type, base classes included (the engine's own core classes excluded).</summary>
		static FieldInfo[] FieldsToCopy(Type type)
		{
			FieldInfo[] result;
			if (s_FieldCache.TryGetValue(type, out result)) return result;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				if (s_CoreTypes.Contains(t)) continue;
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(DeclaredFields))
				{
					if (f.IsStatic) continue;
					if (IsSerializedField(f, engine)) list.Add(f);
				}
			}
			result = list.ToArray();
			s_FieldCache[type] = result;
			return result;
		}

		static bool IsSerializedField(FieldInfo f, bool engine)
		{
			if (f.IsLiteral || f.IsInitOnly || f.IsNotSerialized) return false;
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) return true;
			return engine && f.Name.StartsWith("<") && f.Name.EndsWith(">k__BackingField");
		}

		static bool IsSerializableClass(Type t, bool engineRules)
		{
			if (t.IsAbstract || t.IsInterface) return false;
			// Framework collections and helpers (Dictionary, HashSet...) are not serialized, as in Unity.
			string asm = t.Assembly.GetName().Name;
			if (t.Assembly == typeof(object).Assembly || asm.StartsWith("System.") || asm == "netstandard") return false;
			if (t.IsDefined(typeof(SerializableAttribute), false)) return true;
			return engineRules && IsEngineType(t);
		}

		static bool IsPlainStruct(Type t)
		{
			bool plain;
			if (s_PlainStructCache.TryGetValue(t, out plain)) return plain;
			plain = true;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				Type ft = f.FieldType;
				if (ft.IsPrimitive || ft.IsEnum) continue;
				if (ft.IsValueType && ft != t && IsPlainStruct(ft)) continue;
				plain = false;
				break;
			}
			s_PlainStructCache[t] = plain;
			return plain;
		}

		/// <summary>A copy of one serialized value; Skip when the kind is not serialized.</summary>
		static object CopyValue(object value, Type declared, Dictionary<Object, Object> map, int depth, bool engineRules)
		{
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
				if (IsPlainStruct(t)) return value;
				// Boxed copy, with its reference fields copied/remapped in place.
				object box = RuntimeHelpers.GetObjectValue(value);
				CopyFieldsInto(value, box, t, map, depth + 1, engineRules || IsEngineType(t), true);
				return box;
			}
			if (depth >= MaxDepth) return Skip;
			if (t.IsArray)
			{
				if (t.GetArrayRank() != 1) return engineRules ? CopyMultiArray((Array)value) : Skip;
				Array src = (Array)value;
				Type et = t.GetElementType();
				if (typeof(Delegate).IsAssignableFrom(et)) return Skip;
				Array dst = Array.CreateInstance(et, src.Length);
				for (int i = 0; i < src.Length; i++)
				{
					object c = CopyValue(src.GetValue(i), et, map, depth + 1, engineRules);
					if (!ReferenceEquals(c, Skip)) dst.SetValue(c, i);
				}
				return dst;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = t.GetGenericArguments()[0];
				if (typeof(Delegate).IsAssignableFrom(et)) return Skip;
				IList src = (IList)value;
				IList dst = (IList)Activator.CreateInstance(t);
				foreach (object item in src)
				{
					object c = CopyValue(item, et, map, depth + 1, engineRules);
					dst.Add(ReferenceEquals(c, Skip) ? null : c);
				}
				return dst;
			}
			if (t.IsClass && IsSerializableClass(t, engineRules))
			{
				object dst = CreateInstance(t);
				if (dst == null) return Skip;
				CopyFieldsInto(value, dst, t, map, depth + 1, engineRules, false);
				return dst;
			}
			return Skip;
		}

		static Array CopyMultiArray(Array src)
		{
			return (Array)src.Clone();
		}

		static void CopyFieldsInto(object src, object dst, Type type, Dictionary<Object, Object> map, int depth, bool engineRules, bool keepUncopied)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			{
				bool engine = engineRules || IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(DeclaredFields))
				{
					if (f.IsLiteral || f.IsStatic) continue;
					if (!IsSerializedField(f, engine)) continue;
					object c = CopyValue(f.GetValue(src), f.FieldType, map, depth, engine);
					if (ReferenceEquals(c, Skip)) continue;
					f.SetValue(dst, c);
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
