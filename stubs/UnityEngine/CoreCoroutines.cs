// Stand-in for the Unity engine: coroutines, yield instructions and Invoke scheduling.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForSecondsRealtime : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSecondsRealtime(float time) { m_Seconds = time; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal int m_WaitFrame;          // frame in which the wait began
		internal double m_WaitUntil;       // WaitForSeconds: scaled time
		internal bool m_Realtime;          // WaitForSecondsRealtime: m_WaitUntil in unscaled time
		internal AsyncOperation m_WaitOperation;
		internal bool m_Done;

		internal Coroutine() { }
	}

	// Yields: null or anything else (next frame), WaitForSeconds (scaled time), WaitForSecondsRealtime,
	// AsyncOperation (until isDone).
	internal static class CoreCoroutines
	{
		sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string name;
			public double due;
			public float rate;   // < 0: once
			public bool cancelled;
		}

		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Routine = routine;
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		// Runs the routine until its next yield.
		static void Advance(Coroutine co)
		{
			bool more;
			try
			{
				more = co.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				co.m_Done = true;
				return;
			}
			// Yielding another Coroutine or a nested IEnumerator falls into the next-frame case
			// here and waits only one frame. Unity instead runs the nested routine and waits until
			// it finishes.
			object y = co.m_Routine.Current;
			co.m_WaitFrame = Time.s_FrameCount;
			co.m_Realtime = y is WaitForSecondsRealtime;
			if (co.m_Realtime) co.m_WaitUntil = Time.s_UnscaledTime + ((WaitForSecondsRealtime)y).m_Seconds;
			else co.m_WaitUntil = y is WaitForSeconds ? Time.s_Time + ((WaitForSeconds)y).m_Seconds : 0;
			co.m_WaitOperation = y as AsyncOperation;
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_Coroutines)
				if (ReferenceEquals(co.m_Owner, owner)) co.m_Done = true;
		}

		static bool Ready(Coroutine co)
		{
			if (Time.s_FrameCount <= co.m_WaitFrame) return false;
			if (co.m_WaitOperation != null) return co.m_WaitOperation.isDone;
			return (co.m_Realtime ? Time.s_UnscaledTime : Time.s_Time) + 1e-5 >= co.m_WaitUntil;
		}

		internal static void ResumeAfterUpdate()
		{
			s_Coroutines.RemoveAll(c => c.m_Done);
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done || co.m_Owner.m_Destroyed || !Ready(co)) continue;
				Advance(co);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
		{
			if (owner.m_Destroyed) return;
			InvokeEntry e = new InvokeEntry();
			e.owner = owner;
			e.name = name;
			e.due = Time.s_Time + Math.Max(0f, time);
			e.rate = rate;
			s_Invokes.Add(e);
		}

		internal static void CancelInvokes(MonoBehaviour owner, string name)
		{
			foreach (InvokeEntry e in s_Invokes)
				if (ReferenceEquals(e.owner, owner) && (name == null || e.name == name)) e.cancelled = true;
		}

		internal static void RunInvokes()
		{
			s_Invokes.RemoveAll(e => e.cancelled || e.owner.m_Destroyed);
			double now = Time.s_Time + 1e-5;
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				int guard = 0;
				while (!e.cancelled && !e.owner.m_Destroyed && e.due <= now && guard++ < 100)
				{
					if (e.rate < 0f) e.cancelled = true;
					else e.due += e.rate;
					if (!CoreMessages.SendNamed(e.owner, e.name, null))
					{
						Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
						e.cancelled = true;
					}
				}
			}
		}

		internal static void ResetAll()
		{
			foreach (Coroutine co in s_Coroutines) co.m_Done = true;
			s_Coroutines.Clear();
			s_Invokes.Clear();
		}
	}
}
