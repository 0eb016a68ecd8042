// Stand-in for the Unity engine: Camera (no rendering; projection math from the camera's transform and the Screen size).
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		[SerializeField] private float m_FieldOfView = 60f;

		public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = Mathf.Clamp(value, 1e-5f, 179f); } }

		// The first enabled camera tagged "MainCamera" on an active GameObject.
		public static Camera main {
			get {
				foreach (Camera c in Object.FindObjectsOfType<Camera>()) {
					if (c != null && c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
				}
				return null;
			}
		}

		// Nothing renders here, so the "current" camera is the main one, else the first enabled camera.
		public static Camera current {
			get {
				Camera m = main;
				if (m != null) return m;
				foreach (Camera c in Object.FindObjectsOfType<Camera>()) {
					if (c != null && c.isActiveAndEnabled) return c;
				}
				return null;
			}
		}

		// x, y: 0..1 across the view; z: distance in front of the camera along its forward axis.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = (float)Math.Tan(m_FieldOfView * Mathf.Deg2Rad * 0.5f) * local.z;
			float halfWidth = halfHeight * Screen.width / Math.Max(1, Screen.height);
			return new Vector3(local.x / (2f * halfWidth) + 0.5f, local.y / (2f * halfHeight) + 0.5f, local.z);
		}

		// x, y in pixels from the bottom left of the screen; z: distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}
}
