// Stand-in for the Unity engine: MonoBehaviour (coroutines, Invoke, print).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;        // Awake sent
		internal bool m_DidEnable;     // OnEnable sent and no OnDisable since
		internal bool m_Started;       // Start sent
		internal bool m_InStartQueue;

		public bool useGUILayout { get; set; } = true;
		public bool runInEditMode { get; set; }

		public static void print(object message)
		{
			Debug.Log(message);
		}

		// ---------------------------------------------------------------- coroutines

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			return CoreCoroutines.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			bool passArg;
			MethodInfo m = CoreMessages.Resolve(GetType(), methodName, value, value != null, out passArg);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine;
			try
			{
				routine = (IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, passArg ? new object[] { value } : null, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e, this);
				return null;
			}
			if (routine == null) return null;
			return CoreCoroutines.Start(this, routine, methodName);
		}

		[Obsolete("use StartCoroutine")]
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

		public void StopCoroutine(IEnumerator routine)
		{
			if (routine == null) return;
			CoreCoroutines.StopMatching(this, c => ReferenceEquals(c.m_Routine, routine));
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine == null) return;
			if (ReferenceEquals(routine.m_Owner, this)) CoreCoroutines.Stop(routine);
		}

		public void StopCoroutine(string methodName)
		{
			CoreCoroutines.StopMatching(this, c => c.m_MethodName == methodName);
		}

		public void StopAllCoroutines()
		{
			CoreCoroutines.StopAll(this);
		}

		// ---------------------------------------------------------------- Invoke (scaled time)

		public void Invoke(string methodName, float time)
		{
			CoreCoroutines.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			if (repeatRate <= 0.00001f && repeatRate != 0f)
			{
				Debug.LogError("Invoke repeat rate has to be larger than 0.00001f");
				return;
			}
			// A rate of 0 calls the method once, like Invoke.
			CoreCoroutines.AddInvoke(this, methodName, time, repeatRate == 0f ? -1f : repeatRate);
		}

		public void CancelInvoke()
		{
			CoreCoroutines.CancelInvokes(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			CoreCoroutines.CancelInvokes(this, methodName);
		}

		public bool IsInvoking()
		{
			return CoreCoroutines.IsInvoking(this, null);
		}

		public bool IsInvoking(string methodName)
		{
			return CoreCoroutines.IsInvoking(this, methodName);
		}
	}
}
