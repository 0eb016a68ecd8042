// Stand-in for the Unity engine: script messages found by name through reflection (cached per type).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal enum Msg
	{
		Awake, OnEnable, OnDisable, Start, Update, FixedUpdate, LateUpdate, OnDestroy, Count
	}

	internal static class CoreMessages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly string[] s_Names = { "Awake", "OnEnable", "OnDisable", "Start", "Update", "FixedUpdate", "LateUpdate", "OnDestroy" };
		static readonly Dictionary<Type, MethodInfo[]> s_Lifecycle = new Dictionary<Type, MethodInfo[]>();
		static readonly Dictionary<(Type, string), MethodInfo[]> s_ByName = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly object[] s_NoArgs = new object[0];

		/// <summary>Every method of that name on the script's type and its bases (most derived first), up to MonoBehaviour.</summary>
		internal static MethodInfo[] FindAll(Type type, string name)
		{
			MethodInfo[] found;
			if (s_ByName.TryGetValue((type, name), out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name != name || m.IsGenericMethodDefinition || m.IsAbstract) continue;
					list.Add(m);
				}
			}
			found = list.ToArray();
			s_ByName[(type, name)] = found;
			return found;
		}

		internal static MethodInfo FindParameterless(Type type, string name)
		{
			foreach (MethodInfo m in FindAll(type, name))
				if (m.GetParameters().Length == 0) return m;
			return null;
		}

		internal static MethodInfo Lifecycle(Type type, Msg msg)
		{
			MethodInfo[] table;
			if (!s_Lifecycle.TryGetValue(type, out table))
			{
				table = new MethodInfo[(int)Msg.Count];
				for (int i = 0; i < table.Length; i++) table[i] = FindParameterless(type, s_Names[i]);
				s_Lifecycle[type] = table;
			}
			return table[(int)msg];
		}

		/// <summary>The method to call for a message with an optional argument: a one-parameter method that takes
		/// the argument, else a parameterless one.</summary>
		internal static MethodInfo Resolve(Type type, string name, object arg, bool hasArg, out bool passArg)
		{
			passArg = false;
			MethodInfo[] all = FindAll(type, name);
			if (all.Length == 0) return null;
			if (hasArg)
			{
				foreach (MethodInfo m in all)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length != 1) continue;
					Type pt = ps[0].ParameterType;
					bool ok = arg == null ? (!pt.IsValueType || Nullable.GetUnderlyingType(pt) != null) : pt.IsInstanceOfType(arg);
					if (ok) { passArg = true; return m; }
				}
			}
			foreach (MethodInfo m in all)
				if (m.GetParameters().Length == 0) return m;
			if (!hasArg)
			{
				// SendMessage without a value to a method with one optional/reference parameter: pass default.
				foreach (MethodInfo m in all)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && !ps[0].ParameterType.IsValueType) { passArg = true; return m; }
				}
			}
			return null;
		}

		/// <summary>Calls the method; an exception is printed like Unity's console and swallowed.
		/// A returned IEnumerator is started as a coroutine (as Unity does for Start etc.).</summary>
		internal static void Call(MonoBehaviour target, MethodInfo method, object[] args)
		{
			object result;
			try
			{
				result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args ?? s_NoArgs, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e, target);
				return;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null && !target.m_Destroyed && target.m_GameObject.activeInHierarchy)
				target.StartCoroutine(routine);
		}

		internal static void Send(MonoBehaviour target, Msg msg)
		{
			MethodInfo m = Lifecycle(target.GetType(), msg);
			if (m != null) Call(target, m, null);
		}

		internal static bool HasLifecycle(MonoBehaviour target, Msg msg)
		{
			return Lifecycle(target.GetType(), msg) != null;
		}

		/// <summary>Sends a named message to one script. Returns whether it has a receiver.</summary>
		internal static bool SendNamed(MonoBehaviour target, string name, object arg, bool hasArg)
		{
			bool passArg;
			MethodInfo m = Resolve(target.GetType(), name, arg, hasArg, out passArg);
			if (m == null) return false;
			Call(target, m, passArg ? new object[] { arg } : null);
			return true;
		}
	}
}
