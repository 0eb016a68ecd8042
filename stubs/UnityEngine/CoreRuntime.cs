// Stand-in for the Unity engine: the player loop (object registry, Awake/OnEnable/Start, frames, Destroy).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class CoreRuntime
	{
		// Every GameObject and every script in creation order (destroyed ones are dropped at the start of a frame).
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();

		internal static int s_DeferDepth;
		internal static GameObject s_ConstructingFor;
		static bool s_InFrame;

		static List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
		static List<Object> s_DestroyQueue = new List<Object>();

		// Per-frame hooks of other stand-in parts (web requests): return true when finished (then removed).
		internal static readonly List<Func<bool>> s_FramePollers = new List<Func<bool>>();

		internal static void RegisterGameObject(GameObject go)
		{
			s_Objects.Add(go);
		}

		internal static List<GameObject> SnapshotObjects()
		{
			return s_Objects.FindAll(g => !g.m_Destroyed);
		}

		static void Compact()
		{
			s_Objects.RemoveAll(g => g.m_Destroyed);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
		}

		internal static void CollectSubtree(Transform t, List<GameObject> into)
		{
			into.Add(t.m_GameObject);
			for (int i = 0; i < t.m_Children.Count; i++) CollectSubtree(t.m_Children[i], into);
		}

		// Makes a component instance for a GameObject, without any message.
		internal static Component ConstructComponent(Type type, GameObject go)
		{
			GameObject previous = s_ConstructingFor;
			s_ConstructingFor = go;
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(type, true);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
			finally
			{
				s_ConstructingFor = previous;
			}
			c.m_GameObject = go;
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null) s_Behaviours.Add(mb);
			return c;
		}

		// At the outermost end of a deferred block every live object gets its pending Awake/OnEnable, in creation order.
		internal static void EndDefer(List<GameObject> objects)
		{
			s_DeferDepth--;
			if (s_DeferDepth == 0)
				foreach (GameObject g in objects ?? SnapshotObjects()) SyncGameObject(g);
		}

		// Brings one script in line with its GameObject: Awake once when first active, OnEnable/OnDisable.
		internal static void SyncBehaviour(MonoBehaviour b)
		{
			if (b.m_Destroyed || s_DeferDepth > 0) return;
			GameObject go = b.m_GameObject;
			if (!b.m_Awoken)
			{
				if (!go.activeInHierarchy) return;
				b.m_Awoken = true;
				CoreMessages.Send(b, Msg.Awake);
				if (b.m_Destroyed) return;
			}
			bool want = b.m_Enabled && !go.m_BeingDestroyed && go.activeInHierarchy;
			if (want && !b.m_DidEnable)
			{
				b.m_DidEnable = true;
				if (!b.m_Started && !b.m_InStartQueue)
				{
					b.m_InStartQueue = true;
					s_StartQueue.Add(b);
				}
				CoreMessages.Send(b, Msg.OnEnable);
			}
			else if (!want && b.m_DidEnable)
			{
				b.m_DidEnable = false;
				CoreMessages.Send(b, Msg.OnDisable);
			}
		}

		static void SyncGameObject(GameObject g)
		{
			if (g.m_Destroyed) return;
			foreach (Component c in g.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null) continue;
				SyncBehaviour(mb);
				// Coroutines stop when the object is deactivated.
				if (!g.activeInHierarchy) CoreCoroutines.StopAll(mb);
			}
		}

		internal static void OnActivationChanged(GameObject go)
		{
			if (s_DeferDepth > 0) return;
			List<GameObject> subtree = new List<GameObject>();
			CollectSubtree(go.m_Transform, subtree);
			foreach (GameObject g in subtree) SyncGameObject(g);
		}

		internal static bool SendMessageToGameObject(GameObject g, string methodName, object value)
		{
			bool received = false;
			foreach (Component c in g.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_Destroyed) continue;
				if (CoreMessages.SendNamed(mb, methodName, value)) received = true;
			}
			return received;
		}

		// A named message to every script of an active object (OnLevelWasLoaded, OnApplicationPause...).
		internal static void BroadcastToAll(string methodName, object arg)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
			{
				if (b.m_Destroyed || !b.m_Awoken || !b.m_GameObject.activeInHierarchy) continue;
				if (b.m_PendingDestroy || b.m_GameObject.m_PendingDestroy) continue;
				CoreMessages.SendNamed(b, methodName, arg);
			}
		}

		internal static void ScheduleDestroy(Object obj)
		{
			if (obj.m_PendingDestroy) return;
			obj.m_PendingDestroy = true;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				List<GameObject> subtree = new List<GameObject>();
				CollectSubtree(go.m_Transform, subtree);
				foreach (GameObject g in subtree)
				{
					g.m_PendingDestroy = true;
					foreach (Component c in g.m_Components) c.m_PendingDestroy = true;
				}
			}
			s_DestroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj, bool withMessages)
		{
			if (obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			// A Transform matches none of these branches and is left as it is, without a message.
			// Unity also refuses to destroy a Transform, but it logs an error.
			if ((object)go != null) DestroyGameObject(go, withMessages);
			else if (obj is MonoBehaviour) DestroyBehaviour((MonoBehaviour)obj, withMessages);
			else if (!(obj is Transform))
			{
				Component c = obj as Component;
				if ((object)c != null) c.m_GameObject.m_Components.Remove(c);
				obj.m_Destroyed = true;
			}
		}

		static void DestroyGameObject(GameObject go, bool withMessages)
		{
			if (go.m_BeingDestroyed) return;
			List<GameObject> subtree = new List<GameObject>();
			CollectSubtree(go.m_Transform, subtree);
			foreach (GameObject g in subtree) g.m_BeingDestroyed = true;
			if (withMessages)
			{
				foreach (GameObject g in subtree)
					foreach (MonoBehaviour mb in Scripts(g))
						if (mb.m_DidEnable)
						{
							mb.m_DidEnable = false;
							CoreMessages.Send(mb, Msg.OnDisable);
						}
				foreach (GameObject g in subtree)
					foreach (MonoBehaviour mb in Scripts(g))
					{
						CoreCoroutines.StopAll(mb);
						if (mb.m_Awoken) CoreMessages.Send(mb, Msg.OnDestroy);
					}
			}
			Transform t = go.m_Transform;
			if (t.m_Parent != null)
			{
				t.m_Parent.m_Children.Remove(t);
				t.m_Parent = null;
			}
			foreach (GameObject g in subtree)
			{
				foreach (Component c in g.m_Components)
				{
					if (c is MonoBehaviour) CoreCoroutines.StopAll((MonoBehaviour)c);
					c.m_Destroyed = true;
				}
				g.m_Destroyed = true;
			}
		}

		static List<MonoBehaviour> Scripts(GameObject g)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in g.m_Components)
				if (c is MonoBehaviour && !c.m_Destroyed) list.Add((MonoBehaviour)c);
			return list;
		}

		static void DestroyBehaviour(MonoBehaviour mb, bool withMessages)
		{
			if (withMessages && mb.m_DidEnable)
			{
				mb.m_DidEnable = false;
				CoreMessages.Send(mb, Msg.OnDisable);
			}
			CoreCoroutines.StopAll(mb);
			if (withMessages && mb.m_Awoken && !mb.m_Destroyed) CoreMessages.Send(mb, Msg.OnDestroy);
			CoreCoroutines.StopAll(mb);
			mb.m_GameObject.m_Components.Remove(mb);
			mb.m_Destroyed = true;
		}

		// Components (or GameObjects) of that type on objects active in hierarchy.
		internal static List<Object> FindObjectsOfType(Type type, bool firstOnly)
		{
			List<Object> result = new List<Object>();
			foreach (GameObject g in SnapshotObjects())
			{
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) result.Add(g);
				foreach (Component c in g.m_Components)
					if (!c.m_Destroyed && type.IsInstanceOfType(c)) result.Add(c);
				if (firstOnly && result.Count > 0) break;
			}
			return result;
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 16 && s_StartQueue.Count > 0; pass++)
			{
				List<MonoBehaviour> queue = s_StartQueue;
				s_StartQueue = new List<MonoBehaviour>();
				foreach (MonoBehaviour b in queue) b.m_InStartQueue = false;
				foreach (MonoBehaviour b in queue)
				{
					if (b.m_Destroyed || b.m_Started || !b.m_DidEnable) continue;
					if (b.m_PendingDestroy || b.m_GameObject.m_PendingDestroy) continue;
					b.m_Started = true;
					CoreMessages.Send(b, Msg.Start);
				}
			}
		}

		static void RunMessage(Msg msg)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
			{
				if (b.m_Destroyed || !b.m_DidEnable || !b.m_Started || b.m_PendingDestroy || b.m_GameObject.m_PendingDestroy) continue;
				CoreMessages.Send(b, msg);
			}
		}

		// One frame of the player loop (see Host.Step for the order).
		internal static void Frame()
		{
			if (s_InFrame || s_DeferDepth > 0) throw new InvalidOperationException("Host.Step cannot be called from inside a frame or a build.");
			s_InFrame = true;
			try
			{
				Compact();
				Time.BeginFrame();
				RunStarts();
				int guard = 0;
				while (Time.FixedStepDue() && guard++ < 1000)
				{
					Time.s_FixedTime += Time.fixedDeltaTime;
					Time.s_InFixedStep = true;
					try { RunMessage(Msg.FixedUpdate); }
					finally { Time.s_InFixedStep = false; }
				}
				RunStarts();
				RunMessage(Msg.Update);
				CoreCoroutines.RunInvokes();
				CoreCoroutines.ResumeAfterUpdate();
				RunMessage(Msg.LateUpdate);
				for (int pass = 0; pass < 10 && s_DestroyQueue.Count > 0; pass++)
				{
					List<Object> queue = s_DestroyQueue;
					s_DestroyQueue = new List<Object>();
					foreach (Object o in queue) DestroyNow(o, true);
				}
				foreach (Func<bool> poll in s_FramePollers.ToArray())
					if (poll()) s_FramePollers.Remove(poll);
				CoreScenes.AdvanceOperations();
			}
			finally
			{
				s_InFrame = false;
			}
		}

		// Destroys, with OnDisable/OnDestroy, every root object that does not survive a scene load.
		internal static void UnloadSceneObjects()
		{
			foreach (GameObject g in SnapshotObjects())
				if (!g.m_Destroyed && g.m_Transform.m_Parent == null && !g.m_DontDestroyOnLoad) DestroyNow(g, true);
			Compact();
		}

		// Drops everything without messages.
		internal static void ResetAll()
		{
			foreach (GameObject g in s_Objects)
			{
				foreach (Component c in g.m_Components) c.m_Destroyed = true;
				g.m_Destroyed = true;
			}
			foreach (MonoBehaviour b in s_Behaviours) b.m_Destroyed = true;
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_DeferDepth = 0;
			s_ConstructingFor = null;
			s_InFrame = false;
			s_StartQueue = new List<MonoBehaviour>();
			s_DestroyQueue = new List<Object>();
			s_FramePollers.Clear();
		}
	}
}
