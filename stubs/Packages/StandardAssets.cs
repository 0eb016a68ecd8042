// Stand-in for Unity's Standard Assets: cross-platform input (virtual axes), the aeroplane controller's settings, and the AutoCam / TouchLookCam camera rigs.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	/// <summary>Virtual axes by name, set by on-screen controls or scripts; cleared on Host.Reset.</summary>
	public static class CrossPlatformInputManager
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		static CrossPlatformInputManager()
		{
			Host.onReset += () => axes.Clear();
		}

		/// <summary>Sets the virtual axis, making it when it does not exist yet.</summary>
		public static void SetAxis(string name, float value)
		{
			axes[name] = value;
		}

		/// <summary>The virtual axis' value; 0 for an axis never set.</summary>
		public static float GetAxis(string name)
		{
			float value;
			return axes.TryGetValue(name, out value) ? value : 0f;
		}

		public static bool AxisExists(string name)
		{
			return axes.ContainsKey(name);
		}
	}
}

/// <summary>
/// The aeroplane's flight settings that the game changes. Flight itself (forces on the Rigidbody)
/// is the engine's business and is not rebuilt here.
/// </summary>
public class AeroplaneController : MonoBehaviour
{
	public float m_AerodynamicEffect = 0.02f;
	public float m_DragIncreaseFactor = 0.001f;
}

/// <summary>A camera rig that follows its target; resetCamera and moveInstantCamera put it on the target at once.</summary>
public class AutoCam : MonoBehaviour
{
	public Transform target;
	/// <summary>How fast the rig follows the target's position and turns to its rotation (per second); 0 = no following.</summary>
	public float m_MoveSpeed = 3f;
	public float m_TurnSpeed = 1f;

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

	void LateUpdate()
	{
		if (target == null || Time.deltaTime <= 0f)
			return;
		transform.position = Vector3.Lerp(transform.position, target.position, Mathf.Clamp01(Time.deltaTime * m_MoveSpeed));
		transform.rotation = Quaternion.Slerp(transform.rotation, target.rotation, Mathf.Clamp01(Time.deltaTime * m_TurnSpeed));
	}
}

/// <summary>The touch look camera rig; the game only turns it on and off.</summary>
public class TouchLookCam : MonoBehaviour
{
}
