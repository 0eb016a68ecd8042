// Stand-in for the Unity engine: UnityEngine.UI controls (Selectable, Button, Toggle, ToggleGroup, Slider).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		[SerializeField] private bool m_Interactable = true;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

		public virtual bool IsInteractable() { return m_Interactable; }
	}

	// A click calls onClick while the button is active, enabled and interactable.
	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (!IsActive() || !IsInteractable()) return;
			m_OnClick.Invoke();
		}
	}

	// isOn: setting a different value calls onValueChanged; a click flips it. In a ToggleGroup, turning one on
	// turns the others off, and the last one on cannot be turned off (it stays on and calls onValueChanged(true)).
	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField] private ToggleGroup m_Group;
		public ToggleEvent onValueChanged = new ToggleEvent();
		[SerializeField] private bool m_IsOn;

		public ToggleGroup group { get { return m_Group; } set { SetToggleGroup(value, true); } }

		public bool isOn { get { return m_IsOn; } set { Set(value); } }

		protected override void OnEnable()
		{
			SetToggleGroup(m_Group, false);
		}

		protected override void OnDisable()
		{
			SetToggleGroup(null, false);
		}

		// Leaves the old group; with setMemberValue the field changes too (OnDisable keeps it to rejoin later).
		private void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
		{
			if (m_Group != null) m_Group.UnregisterToggle(this);
			if (setMemberValue) m_Group = newGroup;
			if (newGroup != null && IsActive()) newGroup.RegisterToggle(this);
			if (newGroup != null && m_IsOn && IsActive()) newGroup.NotifyToggleOn(this);
		}

		private void Set(bool value)
		{
			if (m_IsOn == value) return;
			m_IsOn = value;
			if (m_Group != null && m_Group.isActiveAndEnabled && IsActive()) {
				if (m_IsOn || !m_Group.AnyTogglesOn()) {
					m_IsOn = true;
					m_Group.NotifyToggleOn(this);
				}
			}
			onValueChanged.Invoke(m_IsOn);
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (!IsActive() || !IsInteractable()) return;
			isOn = !isOn;
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		[NonSerialized] private List<Toggle> m_Toggles = new List<Toggle>();

		private List<Toggle> toggles {
			get {
				m_Toggles.RemoveAll(t => t == null);
				return m_Toggles;
			}
		}

		protected override void Start()
		{
			EnsureValidState();
		}

		protected override void OnEnable()
		{
			EnsureValidState();
		}

		// Turns every other toggle of the group off (a toggle not registered yet is registered first).
		public void NotifyToggleOn(Toggle toggle)
		{
			if (toggle != null && !toggles.Contains(toggle)) toggles.Add(toggle);
			foreach (Toggle t in toggles.ToArray()) {
				if (t != toggle) t.isOn = false;
			}
		}

		public void UnregisterToggle(Toggle toggle)
		{
			toggles.Remove(toggle);
		}

		public void RegisterToggle(Toggle toggle)
		{
			if (!toggles.Contains(toggle)) toggles.Add(toggle);
		}

		// One toggle must be on; with several on, only the first stays on.
		public void EnsureValidState()
		{
			List<Toggle> list = toggles;
			if (!AnyTogglesOn() && list.Count != 0) {
				list[0].isOn = true;
				NotifyToggleOn(list[0]);
			}
			Toggle first = null;
			foreach (Toggle t in list.ToArray()) {
				if (!t.isOn) continue;
				if (first == null) { first = t; continue; }
				t.isOn = false;
			}
		}

		public bool AnyTogglesOn() { return toggles.Find(t => t.isOn) != null; }
	}

	// value stays within minValue..maxValue; a different value calls onValueChanged.
	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField] private float m_MinValue;
		[SerializeField] private float m_MaxValue = 1f;
		[SerializeField] protected float m_Value;
		[SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

		public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }
		public virtual float value { get { return m_Value; } set { Set(value); } }
		public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		protected virtual void Set(float input)
		{
			float newValue = Mathf.Clamp(input, m_MinValue, m_MaxValue);
			if (m_Value == newValue) return;
			m_Value = newValue;
			m_OnValueChanged.Invoke(newValue);
		}
	}
}
