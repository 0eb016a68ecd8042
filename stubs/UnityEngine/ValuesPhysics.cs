// Stand-in for the Unity engine: Rigidbody, colliders, Collision and ContactPoint (values only: no physics simulation).
using System;
using System.Collections.Generic;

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

	public enum RigidbodyInterpolation
	{
		None = 0,
		Interpolate = 1,
		Extrapolate = 2
	}

	public enum CollisionDetectionMode
	{
		Discrete = 0,
		Continuous = 1,
		ContinuousDynamic = 2,
		ContinuousSpeculative = 3
	}

	public enum ForceMode
	{
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2
	}

	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4
	}

	// Holds the body's values; nothing integrates them (the host moves bodies). Forces change the velocity
	// as one physics step would, so code that pushes a body can be checked.
	public class Rigidbody : Component
	{
		[SerializeField] private float m_Mass = 1f;
		[SerializeField] private float m_Drag;
		[SerializeField] private float m_AngularDrag = 0.05f;
		[SerializeField] private bool m_UseGravity = true;
		[SerializeField] private bool m_IsKinematic;
		[SerializeField] private RigidbodyInterpolation m_Interpolate = RigidbodyInterpolation.None;
		[SerializeField] private RigidbodyConstraints m_Constraints = RigidbodyConstraints.None;
		[SerializeField] private CollisionDetectionMode m_CollisionDetection = CollisionDetectionMode.Discrete;

		[NonSerialized] private Vector3 m_Velocity;
		[NonSerialized] private Vector3 m_AngularVelocity;
		private Vector3 m_CenterOfMass;
		private Vector3 m_InertiaTensor = Vector3.one;
		private Quaternion m_InertiaTensorRotation = Quaternion.identity;
		[NonSerialized] private bool m_Sleeping;

		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; m_Sleeping = false; } }
		public Vector3 angularVelocity { get { return m_AngularVelocity; } set { m_AngularVelocity = value; m_Sleeping = false; } }
		public float mass { get { return m_Mass; } set { m_Mass = Math.Max(1e-7f, value); } }
		public float drag { get { return m_Drag; } set { m_Drag = value; } }
		public float angularDrag { get { return m_AngularDrag; } set { m_AngularDrag = value; } }
		public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
		public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
		public bool detectCollisions { get; set; } = true;
		public bool freezeRotation {
			get { return (m_Constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
			set {
				if (value) m_Constraints |= RigidbodyConstraints.FreezeRotation;
				else m_Constraints &= ~RigidbodyConstraints.FreezeRotation;
			}
		}
		public RigidbodyConstraints constraints { get { return m_Constraints; } set { m_Constraints = value; } }
		public RigidbodyInterpolation interpolation { get { return m_Interpolate; } set { m_Interpolate = value; } }
		public CollisionDetectionMode collisionDetectionMode { get { return m_CollisionDetection; } set { m_CollisionDetection = value; } }
		public Vector3 centerOfMass { get { return m_CenterOfMass; } set { m_CenterOfMass = value; } }
		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(m_CenterOfMass); } }
		public Vector3 inertiaTensor { get { return m_InertiaTensor; } set { m_InertiaTensor = value; } }
		public Quaternion inertiaTensorRotation { get { return m_InertiaTensorRotation; } set { m_InertiaTensorRotation = value; } }
		public float maxAngularVelocity { get; set; } = 7f;
		public float maxDepenetrationVelocity { get; set; } = 1e32f;
		public float sleepThreshold { get; set; } = 0.005f;
		public int solverIterations { get; set; } = 6;
		public int solverVelocityIterations { get; set; } = 1;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

		public void Sleep() { m_Sleeping = true; m_Velocity = Vector3.zero; m_AngularVelocity = Vector3.zero; }
		public void WakeUp() { m_Sleeping = false; }
		public bool IsSleeping() { return m_Sleeping; }

		public void ResetCenterOfMass() { m_CenterOfMass = Vector3.zero; }
		public void ResetInertiaTensor() { m_InertiaTensor = Vector3.one; m_InertiaTensorRotation = Quaternion.identity; }

		private Vector3 VelocityChange(Vector3 force, ForceMode mode)
		{
			switch (mode) {
				case ForceMode.Force: return force / m_Mass * Time.fixedDeltaTime;
				case ForceMode.Acceleration: return force * Time.fixedDeltaTime;
				case ForceMode.Impulse: return force / m_Mass;
				default: return force;
			}
		}

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (m_IsKinematic) return;
			velocity = m_Velocity + VelocityChange(force, mode);
		}

		public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force), ForceMode.Force); }
		public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }

		// Inertia is taken as 1 about every axis.
		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			if (m_IsKinematic) return;
			Vector3 change;
			switch (mode) {
				case ForceMode.Force: change = torque * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: change = torque * Time.fixedDeltaTime; break;
				default: change = torque; break;
			}
			angularVelocity = m_AngularVelocity + change;
		}

		public void AddRelativeTorque(Vector3 torque) { AddTorque(transform.TransformDirection(torque), ForceMode.Force); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode) { AddTorque(transform.TransformDirection(torque), mode); }

		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForceAtPosition(force, position, ForceMode.Force); }

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
		}

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 0f, ForceMode.Force);
		}

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode = ForceMode.Force)
		{
			Vector3 dir = worldCenterOfMass - explosionPosition;
			float dist = dir.magnitude;
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			if (dist < 1e-6f) dir = Vector3.up;
			AddForce(dir.normalized * explosionForce * falloff + Vector3.up * upwardsModifier, mode);
		}

		public Vector3 GetPointVelocity(Vector3 worldPoint)
		{
			return m_Velocity + Vector3.Cross(m_AngularVelocity, worldPoint - worldCenterOfMass);
		}

		public Vector3 GetRelativePointVelocity(Vector3 relativePoint) { return GetPointVelocity(transform.TransformPoint(relativePoint)); }
	}

	public class PhysicMaterial : Object
	{
		public PhysicMaterial() { }
		public PhysicMaterial(string name) { this.name = name; }

		public float dynamicFriction = 0.6f;
		public float staticFriction = 0.6f;
		public float bounciness;
	}

	public class Collider : Component
	{
		[SerializeField] private bool m_Enabled = true;
		[SerializeField] private bool m_IsTrigger;
		[SerializeField] private PhysicMaterial m_Material;
		[SerializeField] private float m_ContactOffset = 0.01f;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
		public PhysicMaterial material { get { return m_Material; } set { m_Material = value; } }
		public PhysicMaterial sharedMaterial { get { return m_Material; } set { m_Material = value; } }
		public float contactOffset { get { return m_ContactOffset; } set { m_ContactOffset = value; } }

		// The Rigidbody on this GameObject or the nearest parent that has one.
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		// The shape's box in world space (a point at the transform for a shapeless collider).
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
		public Vector3 ClosestPoint(Vector3 position) { return bounds.ClosestPoint(position); }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			float d;
			hitInfo = new RaycastHit();
			if (bounds.IntersectRay(ray, out d) && d <= maxDistance) {
				hitInfo.point = ray.GetPoint(d);
				hitInfo.distance = d;
				hitInfo.collider = this;
				hitInfo.normal = -ray.direction;
				return true;
			}
			return false;
		}

		protected Bounds WorldBox(Vector3 center, Vector3 size)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 half = Vector3.Scale(size, new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z))) * 0.5f;
			Quaternion rot = transform.rotation;
			Vector3 c = transform.TransformPoint(center);
			Vector3 ax = rot * new Vector3(half.x, 0f, 0f), ay = rot * new Vector3(0f, half.y, 0f), az = rot * new Vector3(0f, 0f, half.z);
			Vector3 ext = new Vector3(
				Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
				Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
				Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
			return new Bounds(c, ext * 2f);
		}
	}

	public class BoxCollider : Collider
	{
		[SerializeField] private Vector3 m_Center;
		[SerializeField] private Vector3 m_Size = Vector3.one;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }

		public override Bounds bounds { get { return WorldBox(m_Center, m_Size); } }
	}

	public class SphereCollider : Collider
	{
		[SerializeField] private Vector3 m_Center;
		[SerializeField] private float m_Radius = 0.5f;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }

		public override Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				float r = m_Radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(transform.TransformPoint(m_Center), new Vector3(r, r, r) * 2f);
			}
		}
	}

	public class CapsuleCollider : Collider
	{
		[SerializeField] private Vector3 m_Center;
		[SerializeField] private float m_Radius = 0.5f;
		[SerializeField] private float m_Height = 2f;
		[SerializeField] private int m_Direction = 1;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }
		public int direction { get { return m_Direction; } set { m_Direction = value; } }

		public override Bounds bounds {
			get {
				Vector3 size = new Vector3(m_Radius * 2f, m_Radius * 2f, m_Radius * 2f);
				size[Mathf.Clamp(m_Direction, 0, 2)] = Math.Max(m_Height, m_Radius * 2f);
				return WorldBox(m_Center, size);
			}
		}
	}

	public class MeshCollider : Collider
	{
		[SerializeField] private Mesh m_Mesh;
		[SerializeField] private bool m_Convex;

		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
		public bool convex { get { return m_Convex; } set { m_Convex = value; } }

		public override Bounds bounds {
			get {
				if (m_Mesh == null) return base.bounds;
				Bounds b = m_Mesh.bounds;
				return WorldBox(b.center, b.size);
			}
		}
	}

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		public float mass = 20f;
		public float wheelDampingRate = 0.25f;
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public bool isGrounded { get { return false; } }
		public float rpm { get { return 0f; } }

		public void GetWorldPose(out Vector3 pos, out Quaternion quat)
		{
			pos = transform.TransformPoint(center);
			quat = transform.rotation * Quaternion.Euler(0f, steerAngle, 0f);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Vector3 barycentricCoordinate { get; set; }
		public Collider collider { get; set; }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Transform transform {
			get {
				Rigidbody body = rigidbody;
				if (body != null) return body.transform;
				return collider != null ? collider.transform : null;
			}
		}
	}

	// One point of a collision: which collider of this object touched which other collider, where, and the normal.
	public struct ContactPoint
	{
		public ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider)
		{
			this.point = point;
			this.normal = normal;
			this.thisCollider = thisCollider;
			this.otherCollider = otherCollider;
			this.separation = 0f;
		}

		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider thisCollider { get; set; }
		public Collider otherCollider { get; set; }
		public float separation { get; set; }
	}

	// What OnCollisionEnter/Stay/Exit receive. Made by the host (public constructor, every member settable).
	// gameObject, transform and rigidbody fall back to those of collider when not set, as in Unity
	// (the other body's object when it has a Rigidbody, else the collider's).
	public class Collision
	{
		private GameObject m_GameObject;
		private Transform m_Transform;
		private Rigidbody m_Rigidbody;
		private bool m_RigidbodySet;
		private ContactPoint[] m_Contacts = new ContactPoint[0];

		public Collision() { }

		public Vector3 relativeVelocity { get; set; }
		public Vector3 impulse { get; set; }
		public Collider collider { get; set; }

		public ContactPoint[] contacts {
			get { return m_Contacts; }
			set { m_Contacts = value ?? new ContactPoint[0]; }
		}

		public int contactCount { get { return m_Contacts.Length; } }

		public ContactPoint GetContact(int index) { return m_Contacts[index]; }

		public int GetContacts(ContactPoint[] contacts)
		{
			int n = Math.Min(contacts.Length, m_Contacts.Length);
			Array.Copy(m_Contacts, contacts, n);
			return n;
		}

		public int GetContacts(List<ContactPoint> contacts)
		{
			contacts.Clear();
			contacts.AddRange(m_Contacts);
			return m_Contacts.Length;
		}

		public Rigidbody rigidbody {
			get {
				if (m_RigidbodySet) return m_Rigidbody;
				return collider != null ? collider.attachedRigidbody : null;
			}
			set { m_Rigidbody = value; m_RigidbodySet = true; }
		}

		public GameObject gameObject {
			get {
				if (m_GameObject != null) return m_GameObject;
				Rigidbody body = rigidbody;
				if (body != null) return body.gameObject;
				return collider != null ? collider.gameObject : null;
			}
			set { m_GameObject = value; }
		}

		public Transform transform {
			get {
				if (m_Transform != null) return m_Transform;
				GameObject go = gameObject;
				return go != null ? go.transform : null;
			}
			set { m_Transform = value; }
		}
	}
}
