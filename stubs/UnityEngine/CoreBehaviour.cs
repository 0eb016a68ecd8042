// Stand-in for the Unity engine: MonoBehaviour (coroutines, Invoke, print).
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;        // Awake sent
		internal bool m_DidEnable;     // OnEnable sent and no OnDisable since
		internal bool m_Started;       // Start sent
		internal bool m_InStartQueue;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			return CoreCoroutines.Start(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && ReferenceEquals(routine.m_Owner, this)) routine.m_Done = true;
		}

		public void StopAllCoroutines()
		{
			CoreCoroutines.StopAll(this);
		}

		// Invoke uses scaled time.
		public void Invoke(string methodName, float time)
		{
			CoreCoroutines.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			// A repeat rate of zero or less makes this a single Invoke in this stub, where Unity
			// throws for so small a rate.
			CoreCoroutines.AddInvoke(this, methodName, time, repeatRate > 0f ? repeatRate : -1f);
		}

		public void CancelInvoke(string methodName)
		{
			CoreCoroutines.CancelInvokes(this, methodName);
		}
	}
}
