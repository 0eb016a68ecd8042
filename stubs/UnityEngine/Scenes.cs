// Stand-in for the Unity engine: scenes (SceneManager, Scene, AsyncOperation); scenes are builders the host registers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal float m_Progress;
		internal bool m_Done;
		internal int m_Index;        // scene loads: the build index
		internal int m_ReadyFrame;

		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Progress; } }
		public bool allowSceneActivation { get; set; } = true;
	}

	// The registered scene builders (build order = registration order) and the active scene.
	internal static class CoreScenes
	{
		internal static readonly List<KeyValuePair<string, Action>> s_Registered = new List<KeyValuePair<string, Action>>();
		static readonly List<AsyncOperation> s_Ops = new List<AsyncOperation>();
		internal static string s_ActiveName = "";
		internal static int s_ActiveIndex = -1;

		internal static int IndexOf(string name)
		{
			return s_Registered.FindIndex(e => e.Key == name);
		}

		internal static AsyncOperation LoadAsync(int index, string what)
		{
			if (index < 0 || index >= s_Registered.Count)
			{
				Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			op.m_Index = index;
			s_Ops.Add(op);
			return op;
		}

		// Destroys the old scene's objects, builds the new one with deferred construction, then sends
		// OnLevelWasLoaded(buildIndex) to every active script.
		internal static void LoadNow(int index)
		{
			CoreRuntime.UnloadSceneObjects();
			s_ActiveName = s_Registered[index].Key;
			s_ActiveIndex = index;
			CoreRuntime.s_DeferDepth++;
			try
			{
				if (s_Registered[index].Value != null) s_Registered[index].Value();
			}
			finally
			{
				CoreRuntime.EndDefer(null);
			}
			CoreRuntime.BroadcastToAll("OnLevelWasLoaded", index);
		}

		// End of a frame: the head async load moves on (progress 0.3 a frame up to 0.9, then activation).
		internal static void AdvanceOperations()
		{
			if (s_Ops.Count == 0) return;
			AsyncOperation op = s_Ops[0];
			if (op.m_Progress < 0.9f)
			{
				op.m_Progress = Math.Min(0.9f, op.m_Progress + 0.3f);
				op.m_ReadyFrame = Time.s_FrameCount;
			}
			else if (op.allowSceneActivation && Time.s_FrameCount > op.m_ReadyFrame)
			{
				s_Ops.RemoveAt(0);
				op.m_Progress = 1f;
				op.m_Done = true;
				try
				{
					LoadNow(op.m_Index);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		internal static void ResetAll()
		{
			s_Registered.Clear();
			s_Ops.Clear();
			s_ActiveName = "";
			s_ActiveIndex = -1;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			return new Scene { name = CoreScenes.s_ActiveName, buildIndex = CoreScenes.s_ActiveIndex };
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return CoreScenes.LoadAsync(CoreScenes.IndexOf(sceneName), sceneName);
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			return CoreScenes.LoadAsync(sceneBuildIndex, sceneBuildIndex.ToString());
		}
	}
}
