// Stand-in for the Unity engine: scenes (SceneManager, Scene, AsyncOperation); scenes are builders the host registers.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal float m_Progress;
		internal bool m_Done;
		internal bool m_CompletedSent;
		Action<AsyncOperation> m_Completed;

		public bool isDone { get { return GetIsDone(); } }
		public float progress { get { return GetProgress(); } }
		public bool allowSceneActivation { get; set; } = true;
		public int priority { get; set; }

		internal virtual bool GetIsDone() { return m_Done; }
		internal virtual float GetProgress() { return m_Progress; }

		public event Action<AsyncOperation> completed
		{
			add
			{
				if (m_CompletedSent) { if (value != null) value(this); return; }
				m_Completed += value;
			}
			remove { m_Completed -= value; }
		}

		internal void InvokeCompleted()
		{
			if (m_CompletedSent) return;
			m_CompletedSent = true;
			Action<AsyncOperation> handler = m_Completed;
			m_Completed = null;
			if (handler == null) return;
			try { handler(this); }
			catch (Exception e) { Debug.LogException(e); }
		}
	}

	internal sealed class SceneLoadOperation : AsyncOperation
	{
		internal int m_Index;
		internal LoadSceneMode m_Mode;
		internal int m_ReadyFrame = -1;
	}

	/// <summary>The registered scene builders (build order = registration order) and the loaded scenes.</summary>
	internal static class CoreScenes
	{
		internal const int DontDestroyOnLoadHandle = -1;
		const int InitialHandle = 1;

		sealed class Entry
		{
			public string name;
			public Action build;
		}

		sealed class Loaded
		{
			public string name;
			public int buildIndex;
		}

		static readonly List<Entry> s_Registered = new List<Entry>();
		static readonly Dictionary<int, Loaded> s_Loaded = new Dictionary<int, Loaded>();
		static readonly List<SceneLoadOperation> s_Ops = new List<SceneLoadOperation>();
		static readonly List<KeyValuePair<int, LoadSceneMode>> s_PendingLoads = new List<KeyValuePair<int, LoadSceneMode>>();
		static int s_NextHandle = InitialHandle + 1;
		static int s_BuildingHandle;
		internal static int s_ActiveHandle = InitialHandle;

		internal static Action<Scene, LoadSceneMode> s_SceneLoaded;
		internal static Action<Scene> s_SceneUnloaded;
		internal static Action<Scene, Scene> s_ActiveSceneChanged;

		static CoreScenes()
		{
			s_Loaded[InitialHandle] = new Loaded { name = "", buildIndex = -1 };
		}

		internal static int CurrentBuildHandle { get { return s_BuildingHandle != 0 ? s_BuildingHandle : s_ActiveHandle; } }

		internal static int SceneCountInBuild { get { return s_Registered.Count; } }

		internal static string ActiveName { get { Loaded l; return s_Loaded.TryGetValue(s_ActiveHandle, out l) ? l.name : ""; } }
		internal static int ActiveIndex { get { Loaded l; return s_Loaded.TryGetValue(s_ActiveHandle, out l) ? l.buildIndex : -1; } }

		internal static void Register(string name, Action build)
		{
			foreach (Entry e in s_Registered)
			{
				if (e.name == name) { e.build = build; return; }
			}
			s_Registered.Add(new Entry { name = name, build = build });
		}

		internal static int IndexOf(string name)
		{
			if (name == null) return -1;
			string shortName = name;
			int slash = shortName.LastIndexOf('/');
			if (slash >= 0) shortName = shortName.Substring(slash + 1);
			if (shortName.EndsWith(".unity")) shortName = shortName.Substring(0, shortName.Length - 6);
			for (int i = 0; i < s_Registered.Count; i++)
				if (s_Registered[i].name == name || s_Registered[i].name == shortName) return i;
			return -1;
		}

		internal static string NameAt(int index)
		{
			return index >= 0 && index < s_Registered.Count ? s_Registered[index].name : null;
		}

		internal static Scene GetScene(int handle)
		{
			return new Scene(handle);
		}

		internal static bool TryGetInfo(int handle, out string name, out int buildIndex)
		{
			if (handle == DontDestroyOnLoadHandle)
			{
				name = "DontDestroyOnLoad";
				buildIndex = -1;
				return true;
			}
			Loaded l;
			if (s_Loaded.TryGetValue(handle, out l))
			{
				name = l.name;
				buildIndex = l.buildIndex;
				return true;
			}
			name = null;
			buildIndex = -1;
			return false;
		}

		internal static List<int> LoadedHandles()
		{
			return new List<int>(s_Loaded.Keys);
		}

		static bool CheckIndex(int index, string what)
		{
			if (index >= 0 && index < s_Registered.Count) return true;
			Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
			return false;
		}

		internal static AsyncOperation LoadAsync(int index, string what, LoadSceneMode mode)
		{
			if (!CheckIndex(index, what)) return null;
			SceneLoadOperation op = new SceneLoadOperation();
			op.m_Index = index;
			op.m_Mode = mode;
			s_Ops.Add(op);
			return op;
		}

		internal static void LoadNextFrame(int index, string what, LoadSceneMode mode)
		{
			if (!CheckIndex(index, what)) return;
			s_PendingLoads.Add(new KeyValuePair<int, LoadSceneMode>(index, mode));
		}

		/// <summary>Unloads the old scene (single mode), builds the new one with deferred construction, then
		/// OnLevelWasLoaded(buildIndex) to every active script.</summary>
		internal static void LoadNow(int index, LoadSceneMode mode, SceneLoadOperation op, bool rethrow)
		{
			Entry entry = s_Registered[index];
			if (mode == LoadSceneMode.Single)
			{
				CoreRuntime.UnloadSceneObjects();
				foreach (int h in LoadedHandles())
				{
					Scene old = new Scene(h);
					s_Loaded.Remove(h);
					if (s_SceneUnloaded != null)
					{
						try { s_SceneUnloaded(old); } catch (Exception e) { Debug.LogException(e); }
					}
				}
			}
			int handle = s_NextHandle++;
			s_Loaded[handle] = new Loaded { name = entry.name, buildIndex = index };
			Scene previousActive = new Scene(s_ActiveHandle);
			if (mode == LoadSceneMode.Single)
			{
				s_ActiveHandle = handle;
				Time.s_LevelLoadTime = Time.s_Time;
			}

			ExceptionDispatchInfo error = null;
			int previousBuilding = s_BuildingHandle;
			s_BuildingHandle = handle;
			CoreRuntime.BeginDefer();
			try
			{
				if (entry.build != null) entry.build();
			}
			catch (Exception e)
			{
				error = ExceptionDispatchInfo.Capture(e);
			}
			finally
			{
				s_BuildingHandle = previousBuilding;
				CoreRuntime.EndDefer();
			}

			if (op != null)
			{
				op.m_Progress = 1f;
				op.m_Done = true;
			}
			Scene scene = new Scene(handle);
			if (s_SceneLoaded != null)
			{
				try { s_SceneLoaded(scene, mode); } catch (Exception e) { Debug.LogException(e); }
			}
			if (mode == LoadSceneMode.Single && s_ActiveSceneChanged != null)
			{
				try { s_ActiveSceneChanged(previousActive, scene); } catch (Exception e) { Debug.LogException(e); }
			}
			CoreRuntime.BroadcastToAll("OnLevelWasLoaded", index, true);
			if (op != null) op.InvokeCompleted();

			if (error != null)
			{
				if (rethrow) error.Throw();
				Debug.LogException(error.SourceException);
			}
		}

		/// <summary>End of a frame: pending LoadScene calls, then the head async load moves on.</summary>
		internal static void AdvanceOperations()
		{
			if (s_PendingLoads.Count > 0)
			{
				KeyValuePair<int, LoadSceneMode>[] loads = s_PendingLoads.ToArray();
				s_PendingLoads.Clear();
				foreach (KeyValuePair<int, LoadSceneMode> l in loads)
					if (l.Key < s_Registered.Count) LoadNow(l.Key, l.Value, null, false);
			}
			if (s_Ops.Count == 0) return;
			SceneLoadOperation op = s_Ops[0];
			if (op.m_Progress < 0.9f)
			{
				op.m_Progress = Math.Min(0.9f, op.m_Progress + 0.3f);
				if (op.m_Progress >= 0.8999f)
				{
					op.m_Progress = 0.9f;
					op.m_ReadyFrame = Time.s_FrameCount;
				}
			}
			else if (op.allowSceneActivation && Time.s_FrameCount > op.m_ReadyFrame)
			{
				s_Ops.RemoveAt(0);
				if (op.m_Index < s_Registered.Count) LoadNow(op.m_Index, op.m_Mode, op, false);
			}
		}

		internal static void ResetAll()
		{
			s_Registered.Clear();
			s_Loaded.Clear();
			s_Loaded[InitialHandle] = new Loaded { name = "", buildIndex = -1 };
			s_Ops.Clear();
			s_PendingLoads.Clear();
			s_NextHandle = InitialHandle + 1;
			s_BuildingHandle = 0;
			s_ActiveHandle = InitialHandle;
			s_SceneLoaded = null;
			s_SceneUnloaded = null;
			s_ActiveSceneChanged = null;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	public struct Scene : IEquatable<Scene>
	{
		readonly int m_Handle;

		internal Scene(int handle) { m_Handle = handle; }

		public int handle { get { return m_Handle; } }

		public string name
		{
			get { string n; int i; return CoreScenes.TryGetInfo(m_Handle, out n, out i) ? n : null; }
		}

		public int buildIndex
		{
			get { string n; int i; return CoreScenes.TryGetInfo(m_Handle, out n, out i) ? i : -1; }
		}

		public string path
		{
			get { string n = name; return string.IsNullOrEmpty(n) ? "" : "Assets/Scenes/" + n + ".unity"; }
		}

		public bool isLoaded
		{
			get { string n; int i; return CoreScenes.TryGetInfo(m_Handle, out n, out i); }
		}

		public bool IsValid() { return isLoaded; }

		public int rootCount { get { return GetRootGameObjects().Length; } }

		public GameObject[] GetRootGameObjects()
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject g in CoreRuntime.LiveObjects())
				if (g.m_Transform.m_Parent == null && !g.m_IsAsset && g.m_SceneHandle == m_Handle) roots.Add(g);
			return roots.ToArray();
		}

		public bool Equals(Scene other) { return m_Handle == other.m_Handle; }
		public override bool Equals(object other) { return other is Scene && Equals((Scene)other); }
		public override int GetHashCode() { return m_Handle; }
		public static bool operator ==(Scene a, Scene b) { return a.m_Handle == b.m_Handle; }
		public static bool operator !=(Scene a, Scene b) { return a.m_Handle != b.m_Handle; }
	}

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded
		{
			add { CoreScenes.s_SceneLoaded += value; }
			remove { CoreScenes.s_SceneLoaded -= value; }
		}

		public static event Action<Scene> sceneUnloaded
		{
			add { CoreScenes.s_SceneUnloaded += value; }
			remove { CoreScenes.s_SceneUnloaded -= value; }
		}

		public static event Action<Scene, Scene> activeSceneChanged
		{
			add { CoreScenes.s_ActiveSceneChanged += value; }
			remove { CoreScenes.s_ActiveSceneChanged -= value; }
		}

		public static int sceneCount { get { return CoreScenes.LoadedHandles().Count; } }
		public static int sceneCountInBuildSettings { get { return CoreScenes.SceneCountInBuild; } }

		public static Scene GetActiveScene() { return new Scene(CoreScenes.s_ActiveHandle); }

		public static bool SetActiveScene(Scene scene)
		{
			if (!scene.isLoaded || scene.handle == CoreScenes.DontDestroyOnLoadHandle) return false;
			CoreScenes.s_ActiveHandle = scene.handle;
			return true;
		}

		public static Scene GetSceneAt(int index)
		{
			List<int> handles = CoreScenes.LoadedHandles();
			handles.Sort();
			return index >= 0 && index < handles.Count ? new Scene(handles[index]) : new Scene(0);
		}

		public static Scene GetSceneByName(string name)
		{
			foreach (int h in CoreScenes.LoadedHandles())
				if (new Scene(h).name == name) return new Scene(h);
			return new Scene(0);
		}

		public static Scene GetSceneByBuildIndex(int buildIndex)
		{
			foreach (int h in CoreScenes.LoadedHandles())
				if (new Scene(h).buildIndex == buildIndex) return new Scene(h);
			return new Scene(0);
		}

		/// <summary>Loads at the end of the current frame (Unity: "in the next frame").</summary>
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			CoreScenes.LoadNextFrame(CoreScenes.IndexOf(sceneName), sceneName, mode);
		}

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
		{
			CoreScenes.LoadNextFrame(sceneBuildIndex, sceneBuildIndex.ToString(), mode);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single); }

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			return CoreScenes.LoadAsync(CoreScenes.IndexOf(sceneName), sceneName, mode);
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
		{
			return CoreScenes.LoadAsync(sceneBuildIndex, sceneBuildIndex.ToString(), mode);
		}
	}
}
