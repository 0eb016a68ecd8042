// Stand-in for Unity's Standard Assets: cross-platform input (virtual axes), the aeroplane controller's settings, and the AutoCam / TouchLookCam camera rigs.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		static CrossPlatformInputManager()
		{
			Host.onReset += () => axes.Clear();
		}

		public static void SetAxis(string name, float value)
		{
			axes[name] = value;
		}

		// 0 for an axis never set.
		public static float GetAxis(string name)
		{
			float value;
			return axes.TryGetValue(name, out value) ? value : 0f;
		}
	}
}

// Flight itself (forces on the Rigidbody) is the engine's business and is not rebuilt here.
public class AeroplaneController : MonoBehaviour
{
	public float m_AerodynamicEffect = 0.02f;
	public float m_DragIncreaseFactor = 0.001f;
}

public class AutoCam : MonoBehaviour
{
	public Transform target;

	public void resetCamera()
	{
		SnapToTarget();
	}

	public void moveInstantCamera()
	{
		SnapToTarget();
	}

	void SnapToTarget()
	{
		if (target == null)
			return;
		transform.position = target.position;
		transform.rotation = target.rotation;
	}
}

public class TouchLookCam : MonoBehaviour
{
}
