// Stand-in for the Unity engine: UnityEngine.Events (UnityEvent, UnityAction; runtime listeners only).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	// Listeners added from code (not serialized: a clone made by Instantiate starts with none, as in Unity).
	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized] private List<Delegate> m_Listeners;

		protected void AddDelegate(Delegate d)
		{
			if (d == null) return;
			if (m_Listeners == null) m_Listeners = new List<Delegate>();
			m_Listeners.Add(d);
		}

		// A copy is iterated, so listeners added or removed while invoking take effect next time.
		protected Delegate[] Snapshot() { return m_Listeners == null ? new Delegate[0] : m_Listeners.ToArray(); }

		public void RemoveAllListeners()
		{
			if (m_Listeners != null) m_Listeners.Clear();
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { AddDelegate(call); }

		public void Invoke()
		{
			foreach (Delegate d in Snapshot()) ((UnityAction)d)();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { AddDelegate(call); }

		public void Invoke(T0 arg0)
		{
			foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0);
		}
	}
}
