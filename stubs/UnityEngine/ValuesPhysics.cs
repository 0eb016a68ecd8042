// Stand-in for the Unity engine: Rigidbody, colliders, Collision and ContactPoint (values only: no physics simulation).
using System;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezePosition = 14,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	// Holds the body's values; nothing integrates them (the host moves bodies).
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float drag { get; set; }
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public Quaternion inertiaTensorRotation { get; set; } = Quaternion.identity;
	}

	public class Collider : Component
	{
		[SerializeField] private bool m_IsTrigger;

		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

		// The Rigidbody on this GameObject or the nearest parent that has one.
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
	}

	public class BoxCollider : Collider
	{
		[SerializeField] private Vector3 m_Size = Vector3.one;

		public Vector3 size { get { return m_Size; } set { m_Size = value; } }
	}

	// One point of a collision (settable: the host makes them).
	public struct ContactPoint
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider thisCollider { get; set; }
		public Collider otherCollider { get; set; }
	}

	// What OnCollisionEnter receives, made by the host. gameObject falls back to the other body's object
	// (its Rigidbody's, else its collider's), as in Unity.
	public class Collision
	{
		private GameObject m_GameObject;

		public Vector3 relativeVelocity { get; set; }
		public Collider collider { get; set; }
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];

		public GameObject gameObject {
			get {
				if (m_GameObject != null || collider == null) return m_GameObject;
				Rigidbody body = collider.attachedRigidbody;
				return body != null ? body.gameObject : collider.gameObject;
			}
			set { m_GameObject = value; }
		}
	}
}
