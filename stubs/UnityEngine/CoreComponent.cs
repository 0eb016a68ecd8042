// Stand-in for the Unity engine: Component and Behaviour.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public Component()
		{
			// Set before the derived constructor body runs, so it may use gameObject/transform.
			m_GameObject = CoreRuntime.s_ConstructingFor;
		}

		/// <summary>
		/// A destroyed component still returns its GameObject in this stub; Unity throws
		/// MissingReferenceException instead.
		/// </summary>
		public GameObject gameObject { get { return m_GameObject; } }

		public Transform transform { get { return (object)m_GameObject == null ? null : m_GameObject.m_Transform; } }

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		internal override string GetNameInternal() { return (object)m_GameObject != null ? m_GameObject.name : m_Name; }

		internal override void SetNameInternal(string value)
		{
			if ((object)m_GameObject != null) m_GameObject.name = value;
			else m_Name = value ?? "";
		}

		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

		public void SendMessage(string methodName, object value = null) { m_GameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if ((object)mb != null) CoreRuntime.SyncBehaviour(mb);
			}
		}

		// For scripts: OnEnable has been sent and OnDisable not since (as Unity).
		public bool isActiveAndEnabled
		{
			get
			{
				if (m_Destroyed) return false;
				MonoBehaviour mb = this as MonoBehaviour;
				if ((object)mb != null) return mb.m_DidEnable;
				return m_Enabled && (object)m_GameObject != null && m_GameObject.activeInHierarchy;
			}
		}
	}
}
