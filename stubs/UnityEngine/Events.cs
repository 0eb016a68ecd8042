// Stand-in for the Unity engine: UnityEngine.Events (UnityEvent, UnityAction; runtime listeners only).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
	public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

	// Listeners added from code (not serialized: a clone made by Instantiate starts with none, as in Unity).
	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized] private List<Delegate> m_Listeners;

		private List<Delegate> listeners {
			get {
				if (m_Listeners == null) m_Listeners = new List<Delegate>();
				return m_Listeners;
			}
		}

		protected void AddDelegate(Delegate d)
		{
			if (d == null) return;
			listeners.Add(d);
		}

		protected void RemoveDelegate(Delegate d)
		{
			if (d == null) return;
			// Removes every registration of the same target and method, as Unity does.
			listeners.RemoveAll(x => x.Equals(d));
		}

		// A copy is iterated, so listeners added or removed while invoking take effect next time.
		protected Delegate[] Snapshot() { return m_Listeners == null ? new Delegate[0] : m_Listeners.ToArray(); }

		public void RemoveAllListeners()
		{
			if (m_Listeners != null) m_Listeners.Clear();
		}

		// The number of runtime listeners (a stand-in's own helper for tests).
		public int listenerCount { get { return m_Listeners == null ? 0 : m_Listeners.Count; } }

		// No listeners are set up in an inspector here.
		public int GetPersistentEventCount() { return 0; }
		public string GetPersistentMethodName(int index) { return null; }
		public Object GetPersistentTarget(int index) { return null; }
		public void SetPersistentListenerState(int index, UnityEventCallState state) { }

		public override string ToString() { return base.ToString() + " " + GetType().FullName; }
	}

	public enum UnityEventCallState
	{
		Off = 0,
		EditorAndRuntime = 1,
		RuntimeOnly = 2
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public UnityEvent() { }

		public void AddListener(UnityAction call) { AddDelegate(call); }
		public void RemoveListener(UnityAction call) { RemoveDelegate(call); }

		public void Invoke()
		{
			foreach (Delegate d in Snapshot()) ((UnityAction)d)();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public UnityEvent() { }

		public void AddListener(UnityAction<T0> call) { AddDelegate(call); }
		public void RemoveListener(UnityAction<T0> call) { RemoveDelegate(call); }

		public void Invoke(T0 arg0)
		{
			foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0);
		}
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public UnityEvent() { }

		public void AddListener(UnityAction<T0, T1> call) { AddDelegate(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { RemoveDelegate(call); }

		public void Invoke(T0 arg0, T1 arg1)
		{
			foreach (Delegate d in Snapshot()) ((UnityAction<T0, T1>)d)(arg0, arg1);
		}
	}

	[Serializable]
	public class UnityEvent<T0, T1, T2> : UnityEventBase
	{
		public UnityEvent() { }

		public void AddListener(UnityAction<T0, T1, T2> call) { AddDelegate(call); }
		public void RemoveListener(UnityAction<T0, T1, T2> call) { RemoveDelegate(call); }

		public void Invoke(T0 arg0, T1 arg1, T2 arg2)
		{
			foreach (Delegate d in Snapshot()) ((UnityAction<T0, T1, T2>)d)(arg0, arg1, arg2);
		}
	}

	[Serializable]
	public class UnityEvent<T0, T1, T2, T3> : UnityEventBase
	{
		public UnityEvent() { }

		public void AddListener(UnityAction<T0, T1, T2, T3> call) { AddDelegate(call); }
		public void RemoveListener(UnityAction<T0, T1, T2, T3> call) { RemoveDelegate(call); }

		public void Invoke(T0 arg0, T1 arg1, T2 arg2, T3 arg3)
		{
			foreach (Delegate d in Snapshot()) ((UnityAction<T0, T1, T2, T3>)d)(arg0, arg1, arg2, arg3);
		}
	}
}
