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

		static readonly Dictionary<Type, MethodInfo[]> s_Lifecycle = new Dictionary<Type, MethodInfo[]>();

		// The most derived method of that name taking the argument, else one without parameters.
		internal static MethodInfo Find(Type type, string name, object arg, bool hasArg)
		{
			MethodInfo parameterless = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name != name || m.IsGenericMethodDefinition || m.IsAbstract) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (hasArg && ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(arg)) return m;
					if (ps.Length == 0 && parameterless == null) parameterless = m;
				}
			}
			return parameterless;
		}

		internal static MethodInfo Lifecycle(Type type, Msg msg)
		{
			MethodInfo[] table;
			if (!s_Lifecycle.TryGetValue(type, out table))
			{
				table = new MethodInfo[(int)Msg.Count];
				for (int i = 0; i < table.Length; i++) table[i] = Find(type, ((Msg)i).ToString(), null, false);
				s_Lifecycle[type] = table;
			}
			return table[(int)msg];
		}

		// An exception is printed like Unity's console and swallowed. A returned IEnumerator is started as a coroutine.
		internal static void Call(MonoBehaviour target, MethodInfo method, object arg)
		{
			object result;
			try
			{
				object[] args = method.GetParameters().Length == 1 ? new object[] { arg } : null;
				result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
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

		// Sends a named message to one script. Returns whether it has a receiver.
		internal static bool SendNamed(MonoBehaviour target, string name, object arg)
		{
			MethodInfo m = Find(target.GetType(), name, arg, arg != null);
			if (m == null) return false;
			Call(target, m, arg);
			return true;
		}
	}
}
