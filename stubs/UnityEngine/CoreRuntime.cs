// Stand-in for the Unity engine: the player loop (object registry, Awake/OnEnable/Start, frames, Destroy).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class CoreRuntime
	{
		// Every GameObject in creation order (destroyed ones are dropped at the start of a frame).
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		// Every script in creation order.
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static bool s_HasDead;

		internal static int s_DeferDepth;
		internal static GameObject s_ConstructingFor;
		internal static bool s_InFrame;

		static List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
		static List<Object> s_DestroyQueue = new List<Object>();
		static readonly List<KeyValuePair<Object, double>> s_DelayedDestroy = new List<KeyValuePair<Object, double>>();

		// Per-frame hooks of other stand-in parts (web requests...): return true when finished (then removed).
		internal static readonly List<Func<bool>> s_FramePollers = new List<Func<bool>>();

		// ---------------------------------------------------------------- registry

		internal static void RegisterGameObject(GameObject go)
		{
			s_Objects.Add(go);
		}

		internal static IEnumerable<GameObject> LiveObjects()
		{
			// Index loop: objects created while iterating are seen, destroyed ones skipped.
			for (int i = 0; i < s_Objects.Count; i++)
			{
				GameObject g = s_Objects[i];
				if (!g.m_Destroyed) yield return g;
			}
		}

		internal static List<GameObject> SnapshotObjects()
		{
			List<GameObject> list = new List<GameObject>(s_Objects.Count);
			foreach (GameObject g in s_Objects) if (!g.m_Destroyed) list.Add(g);
			return list;
		}

		internal static MonoBehaviour[] SnapshotBehaviours()
		{
			return s_Behaviours.ToArray();
		}

		static void Compact()
		{
			if (!s_HasDead) return;
			s_HasDead = false;
			s_Objects.RemoveAll(g => g.m_Destroyed);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
		}

		internal static int RootSiblingIndex(Transform t)
		{
			int index = 0;
			foreach (GameObject g in s_Objects)
			{
				if (g.m_Destroyed || g.m_Transform.m_Parent != null) continue;
				if (ReferenceEquals(g.m_Transform, t)) return index;
				index++;
			}
			return -1;
		}

		internal static void CollectSubtree(Transform t, List<GameObject> into)
		{
			into.Add(t.m_GameObject);
			for (int i = 0; i < t.m_Children.Count; i++) CollectSubtree(t.m_Children[i], into);
		}

		/// <summary>Makes a component instance for a GameObject, without any message.</summary>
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
			catch (MissingMethodException)
			{
				c = (Component)RuntimeHelpers.GetUninitializedObject(type);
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

		internal static bool NeedsRectTransform(Type type)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				string n = t.FullName;
				if (n == "UnityEngine.UI.Graphic" || n == "UnityEngine.EventSystems.UIBehaviour" || n == "UnityEngine.Canvas")
					return true;
			}
			return false;
		}

		// ---------------------------------------------------------------- deferred construction

		internal static bool Deferring { get { return s_DeferDepth > 0; } }

		internal static void BeginDefer() { s_DeferDepth++; }

		/// <summary>Ends a deferred block; at the outermost end every live object gets its pending Awake/OnEnable,
		/// objects in creation order.</summary>
		internal static void EndDefer()
		{
			if (s_DeferDepth > 0) s_DeferDepth--;
			if (s_DeferDepth == 0) SyncObjects(SnapshotObjects());
		}

		internal static void SyncObjects(List<GameObject> objects)
		{
			foreach (GameObject g in objects) SyncGameObject(g);
		}

		// ---------------------------------------------------------------- lifecycle

		/// <summary>Brings one script in line with its GameObject: Awake once when first active, OnEnable/OnDisable.</summary>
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

		internal static void SyncGameObject(GameObject g)
		{
			if (g.m_Destroyed || s_DeferDepth > 0) return;
			Component[] comps = g.m_Components.ToArray();
			foreach (Component c in comps)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null) continue;
				SyncBehaviour(mb);
			}
			if (!g.activeInHierarchy)
			{
				foreach (Component c in comps)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb != null) CoreCoroutines.StopAll(mb);
				}
			}
		}

		internal static void OnActivationChanged(GameObject go)
		{
			if (s_DeferDepth > 0) return;
			List<GameObject> subtree = new List<GameObject>();
			CollectSubtree(go.m_Transform, subtree);
			foreach (GameObject g in subtree) SyncGameObject(g);
		}

		internal static void OnEnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if ((object)mb != null) SyncBehaviour(mb);
		}

		internal static void OnComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null) SyncBehaviour(mb);
		}

		// ---------------------------------------------------------------- messages to objects

		internal static bool SendMessageToGameObject(GameObject g, string methodName, object value)
		{
			bool received = false;
			foreach (Component c in g.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_Destroyed) continue;
				if (CoreMessages.SendNamed(mb, methodName, value, value != null)) received = true;
			}
			return received;
		}

		/// <summary>A named message to every script of an active object (OnLevelWasLoaded, OnApplicationPause...).</summary>
		internal static void BroadcastToAll(string methodName, object arg, bool hasArg)
		{
			foreach (MonoBehaviour b in SnapshotBehaviours())
			{
				if (b.m_Destroyed || !b.m_Awoken || !b.m_GameObject.activeInHierarchy) continue;
				if (b.m_PendingDestroy || b.m_GameObject.m_PendingDestroy) continue;
				CoreMessages.SendNamed(b, methodName, arg, hasArg);
			}
		}

		// ---------------------------------------------------------------- destroy

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (t > 0f)
			{
				s_DelayedDestroy.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t));
				return;
			}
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
			if ((object)go != null) { DestroyGameObject(go, withMessages); return; }
			Component c = obj as Component;
			if ((object)c != null) { DestroyComponent(c, withMessages); return; }
			obj.m_Destroyed = true;
		}

		static void DestroyGameObject(GameObject go, bool withMessages)
		{
			if (go.m_Destroyed || go.m_BeingDestroyed) return;
			List<GameObject> subtree = new List<GameObject>();
			CollectSubtree(go.m_Transform, subtree);
			foreach (GameObject g in subtree) g.m_BeingDestroyed = true;
			if (withMessages)
			{
				foreach (GameObject g in subtree)
				{
					foreach (Component c in g.m_Components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if ((object)mb == null || mb.m_Destroyed || !mb.m_DidEnable) continue;
						mb.m_DidEnable = false;
						CoreMessages.Send(mb, Msg.OnDisable);
					}
				}
			}
			foreach (GameObject g in subtree)
				foreach (Component c in g.m_Components)
					if (c is MonoBehaviour) CoreCoroutines.StopAllAndCancelInvokes((MonoBehaviour)c);
			if (withMessages)
			{
				foreach (GameObject g in subtree)
				{
					foreach (Component c in g.m_Components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if ((object)mb == null || mb.m_Destroyed || !mb.m_Awoken) continue;
						CoreMessages.Send(mb, Msg.OnDestroy);
					}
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
					if (c is MonoBehaviour) CoreCoroutines.StopAllAndCancelInvokes((MonoBehaviour)c);
					c.m_Destroyed = true;
				}
				g.m_Destroyed = true;
			}
			s_HasDead = true;
		}

		static void DestroyComponent(Component c, bool withMessages)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
			{
				if (withMessages && mb.m_DidEnable)
				{
					mb.m_DidEnable = false;
					CoreMessages.Send(mb, Msg.OnDisable);
				}
				CoreCoroutines.StopAllAndCancelInvokes(mb);
				if (withMessages && mb.m_Awoken && !mb.m_Destroyed) CoreMessages.Send(mb, Msg.OnDestroy);
				CoreCoroutines.StopAllAndCancelInvokes(mb);
			}
			if ((object)c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
			c.m_Destroyed = true;
			s_HasDead = true;
		}

		static void ProcessDestroys()
		{
			for (int i = s_DelayedDestroy.Count - 1; i >= 0; i--)
			{
				KeyValuePair<Object, double> kv = s_DelayedDestroy[i];
				if (kv.Key.m_Destroyed) { s_DelayedDestroy.RemoveAt(i); continue; }
				if (Time.s_Time + 1e-6 >= kv.Value)
				{
					s_DelayedDestroy.RemoveAt(i);
					ScheduleDestroy(kv.Key, 0f);
				}
			}
			for (int pass = 0; pass < 10 && s_DestroyQueue.Count > 0; pass++)
			{
				List<Object> queue = s_DestroyQueue;
				s_DestroyQueue = new List<Object>();
				foreach (Object o in queue) DestroyNow(o, true);
			}
		}

		// ---------------------------------------------------------------- finding

		internal static object FindObjectOfType(Type type, bool includeInactive)
		{
			foreach (GameObject g in LiveObjects())
			{
				if (g.IsAssetHierarchy) continue;
				if (!includeInactive && !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) return g;
				foreach (Component c in g.m_Components)
					if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		internal static List<object> FindObjectsOfType(Type type, bool includeInactive)
		{
			List<object> result = new List<object>();
			foreach (GameObject g in LiveObjects())
			{
				if (g.IsAssetHierarchy) continue;
				if (!includeInactive && !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) result.Add(g);
				foreach (Component c in g.m_Components)
					if (!c.m_Destroyed && type.IsInstanceOfType(c)) result.Add(c);
			}
			return result;
		}

		// ---------------------------------------------------------------- the frame

		static bool CanRun(MonoBehaviour b)
		{
			return !b.m_Destroyed && b.m_DidEnable && b.m_Started && !b.m_PendingDestroy && !b.m_GameObject.m_PendingDestroy;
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
			MonoBehaviour[] snapshot = SnapshotBehaviours();
			foreach (MonoBehaviour b in snapshot)
			{
				if (!CanRun(b)) continue;
				MethodInfo m = CoreMessages.Lifecycle(b.GetType(), msg);
				if (m != null) CoreMessages.Call(b, m, null);
			}
		}

		/// <summary>One frame of the player loop (see Host.Step for the order).</summary>
		internal static void Frame()
		{
			if (s_InFrame) throw new InvalidOperationException("Host.Step cannot be called from inside a frame.");
			if (s_DeferDepth > 0) throw new InvalidOperationException("Host.Step cannot be called while a scene or Host.Build is being built.");
			s_InFrame = true;
			try
			{
				Compact();
				Time.BeginFrame();
				RunStarts();

				int guard = 0;
				while (Time.FixedStepDue())
				{
					Time.EnterFixedStep();
					try
					{
						RunMessage(Msg.FixedUpdate);
						CoreCoroutines.ResumeAfterFixedUpdate();
					}
					finally { Time.ExitFixedStep(); }
					if (++guard >= 1000) { Time.SkipFixedSteps(); break; }
				}

				RunStarts();
				RunMessage(Msg.Update);
				CoreCoroutines.RunInvokes();
				CoreCoroutines.ResumeAfterUpdate();
				RunMessage(Msg.LateUpdate);
				CoreCoroutines.ResumeEndOfFrame();
				ProcessDestroys();
				RunPollers();
				CoreScenes.AdvanceOperations();
			}
			finally
			{
				s_InFrame = false;
			}
		}

		static void RunPollers()
		{
			if (s_FramePollers.Count == 0) return;
			foreach (Func<bool> poll in s_FramePollers.ToArray())
			{
				bool done;
				try { done = poll(); }
				catch (Exception e) { Debug.LogException(e); done = true; }
				if (done) s_FramePollers.Remove(poll);
			}
		}

		// ---------------------------------------------------------------- scene unload and reset

		/// <summary>Destroys, with OnDisable/OnDestroy, every object that does not survive a scene load.</summary>
		internal static void UnloadSceneObjects()
		{
			foreach (GameObject g in SnapshotObjects())
			{
				if (g.m_Destroyed || g.m_Transform.m_Parent != null || g.m_IsAsset) continue;
				if (g.m_SceneHandle == CoreScenes.DontDestroyOnLoadHandle) continue;
				DestroyNow(g, true);
			}
			Compact();
		}

		/// <summary>Drops everything without messages.</summary>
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
			s_HasDead = false;
			s_DeferDepth = 0;
			s_ConstructingFor = null;
			s_InFrame = false;
			s_StartQueue = new List<MonoBehaviour>();
			s_DestroyQueue = new List<Object>();
			s_DelayedDestroy.Clear();
			s_FramePollers.Clear();
		}
	}
}
