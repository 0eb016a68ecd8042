// Stand-in for the Unity engine: coroutines, yield instructions and Invoke scheduling.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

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

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	/// <summary>Waited on like a nested routine: keepWaiting is asked once a frame.</summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		double m_WaitUntil = -1;

		public float waitTime { get; set; }

		public WaitForSecondsRealtime(float time) { waitTime = time; }

		public override bool keepWaiting
		{
			get
			{
				if (m_WaitUntil < 0) m_WaitUntil = Time.s_UnscaledTime + waitTime;
				bool wait = Time.s_UnscaledTime + 1e-6 < m_WaitUntil;
				if (!wait) m_WaitUntil = -1;
				return wait;
			}
		}

		public override void Reset() { m_WaitUntil = -1; }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting { get { return !m_Predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting { get { return m_Predicate(); } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal CoreCoroutines.Wait m_Wait;
		internal int m_WaitFrame;          // frame in which the wait began
		internal double m_WaitUntil;       // WaitForSeconds: scaled time
		internal object m_WaitObject;      // Coroutine or AsyncOperation waited on
		internal bool m_Done;
		internal List<Coroutine> m_Waiters;

		internal Coroutine() { }
	}

	internal static class CoreCoroutines
	{
		internal enum Wait { None, NextFrame, Seconds, EndOfFrame, FixedUpdate, Coroutine, Async }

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

		// ---------------------------------------------------------------- coroutines

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Routine = routine;
			co.m_MethodName = methodName;
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		/// <summary>Runs the routine until its next yield (nested routines run at once, as in Unity).</summary>
		static void Advance(Coroutine co)
		{
			co.m_Wait = Wait.None;
			while (!co.m_Done)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e, co.m_Owner);
					Finish(co, false);
					return;
				}
				if (co.m_Done) return;
				if (!more)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0) { Finish(co, true); return; }
					continue;
				}
				object y = top.Current;
				co.m_WaitFrame = Time.s_FrameCount;
				if (y == null) { co.m_Wait = Wait.NextFrame; return; }
				if (y is WaitForSeconds)
				{
					co.m_Wait = Wait.Seconds;
					co.m_WaitUntil = Time.s_Time + ((WaitForSeconds)y).m_Seconds;
					return;
				}
				if (y is WaitForEndOfFrame) { co.m_Wait = Wait.EndOfFrame; return; }
				if (y is WaitForFixedUpdate) { co.m_Wait = Wait.FixedUpdate; return; }
				if (y is Coroutine)
				{
					Coroutine other = (Coroutine)y;
					if (other.m_Done) continue;
					co.m_Wait = Wait.Coroutine;
					co.m_WaitObject = other;
					if (other.m_Waiters == null) other.m_Waiters = new List<Coroutine>();
					other.m_Waiters.Add(co);
					return;
				}
				if (y is AsyncOperation)
				{
					co.m_Wait = Wait.Async;
					co.m_WaitObject = y;
					return;
				}
				if (y is IEnumerator)
				{
					co.m_Stack.Push((IEnumerator)y);
					continue;
				}
				co.m_Wait = Wait.NextFrame;
				return;
			}
		}

		static void Finish(Coroutine co, bool naturally)
		{
			co.m_Done = true;
			co.m_Wait = Wait.None;
			co.m_Stack.Clear();
			List<Coroutine> waiters = co.m_Waiters;
			co.m_Waiters = null;
			if (!naturally || waiters == null) return;
			// A routine waiting on this one goes on in the same frame, as in Unity.
			foreach (Coroutine w in waiters)
			{
				if (w.m_Done || w.m_Wait != Wait.Coroutine || !ReferenceEquals(w.m_WaitObject, co)) continue;
				w.m_WaitObject = null;
				Advance(w);
			}
		}

		internal static void Stop(Coroutine co)
		{
			if (co.m_Done) return;
			co.m_Done = true;
			co.m_Wait = Wait.None;
			co.m_Stack.Clear();
		}

		internal static void StopMatching(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
				if (!co.m_Done && ReferenceEquals(co.m_Owner, owner) && match(co)) Stop(co);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			for (int i = 0; i < s_Coroutines.Count; i++)
			{
				Coroutine co = s_Coroutines[i];
				if (!co.m_Done && ReferenceEquals(co.m_Owner, owner)) Stop(co);
			}
		}

		internal static void StopAllAndCancelInvokes(MonoBehaviour owner)
		{
			StopAll(owner);
			CancelInvokes(owner, null);
		}

		static bool Ready(Coroutine co)
		{
			switch (co.m_Wait)
			{
				case Wait.NextFrame:
					return Time.s_FrameCount > co.m_WaitFrame;
				case Wait.Seconds:
					return Time.s_FrameCount > co.m_WaitFrame && Time.s_Time + 1e-5 >= co.m_WaitUntil;
				case Wait.Coroutine:
					return ((Coroutine)co.m_WaitObject).m_Done;
				case Wait.Async:
					return Time.s_FrameCount > co.m_WaitFrame && ((AsyncOperation)co.m_WaitObject).isDone;
				default:
					return false;
			}
		}

		static void ResumeWhere(Func<Coroutine, bool> ready)
		{
			if (s_Coroutines.Count == 0) return;
			s_Coroutines.RemoveAll(c => c.m_Done);
			Coroutine[] snapshot = s_Coroutines.ToArray();
			foreach (Coroutine co in snapshot)
			{
				if (co.m_Done || co.m_Owner.m_Destroyed) continue;
				if (!ready(co)) continue;
				co.m_WaitObject = null;
				Advance(co);
			}
		}

		internal static void ResumeAfterUpdate() { ResumeWhere(Ready); }

		internal static void ResumeEndOfFrame() { ResumeWhere(c => c.m_Wait == Wait.EndOfFrame); }

		internal static void ResumeAfterFixedUpdate() { ResumeWhere(c => c.m_Wait == Wait.FixedUpdate); }

		// ---------------------------------------------------------------- Invoke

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

		internal static bool IsInvoking(MonoBehaviour owner, string name)
		{
			foreach (InvokeEntry e in s_Invokes)
				if (!e.cancelled && ReferenceEquals(e.owner, owner) && (name == null || e.name == name)) return true;
			return false;
		}

		static void CallInvoke(InvokeEntry e)
		{
			MethodInfo m = CoreMessages.FindParameterless(e.owner.GetType(), e.name);
			if (m == null)
			{
				Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
				e.cancelled = true;
				return;
			}
			CoreMessages.Call(e.owner, m, null);
		}

		internal static void RunInvokes()
		{
			if (s_Invokes.Count == 0) return;
			s_Invokes.RemoveAll(e => e.cancelled || e.owner.m_Destroyed);
			InvokeEntry[] snapshot = s_Invokes.ToArray();
			double now = Time.s_Time + 1e-5;
			foreach (InvokeEntry e in snapshot)
			{
				int guard = 0;
				while (!e.cancelled && !e.owner.m_Destroyed && e.due <= now && guard++ < 100)
				{
					if (e.rate < 0f) e.cancelled = true;
					else e.due += Math.Max(e.rate, 1e-4);
					CallInvoke(e);
				}
			}
			s_Invokes.RemoveAll(e => e.cancelled || e.owner.m_Destroyed);
		}

		internal static void ResetAll()
		{
			foreach (Coroutine co in s_Coroutines) { co.m_Done = true; co.m_Stack.Clear(); }
			s_Coroutines.Clear();
			s_Invokes.Clear();
		}
	}
}
