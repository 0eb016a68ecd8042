// Stand-in for the Unity engine: UnityEngine.UI controls (Selectable, Button, Toggle, ToggleGroup, Slider, Scrollbar).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[Serializable]
	public struct ColorBlock : IEquatable<ColorBlock>
	{
		[SerializeField] private Color m_NormalColor;
		[SerializeField] private Color m_HighlightedColor;
		[SerializeField] private Color m_PressedColor;
		[SerializeField] private Color m_SelectedColor;
		[SerializeField] private Color m_DisabledColor;
		[SerializeField] private float m_ColorMultiplier;
		[SerializeField] private float m_FadeDuration;

		public Color normalColor { get { return m_NormalColor; } set { m_NormalColor = value; } }
		public Color highlightedColor { get { return m_HighlightedColor; } set { m_HighlightedColor = value; } }
		public Color pressedColor { get { return m_PressedColor; } set { m_PressedColor = value; } }
		public Color selectedColor { get { return m_SelectedColor; } set { m_SelectedColor = value; } }
		public Color disabledColor { get { return m_DisabledColor; } set { m_DisabledColor = value; } }
		public float colorMultiplier { get { return m_ColorMultiplier; } set { m_ColorMultiplier = value; } }
		public float fadeDuration { get { return m_FadeDuration; } set { m_FadeDuration = value; } }

		public static ColorBlock defaultColorBlock {
			get {
				ColorBlock c = new ColorBlock();
				c.m_NormalColor = new Color32(255, 255, 255, 255);
				c.m_HighlightedColor = new Color32(245, 245, 245, 255);
				c.m_PressedColor = new Color32(200, 200, 200, 255);
				c.m_SelectedColor = new Color32(245, 245, 245, 255);
				c.m_DisabledColor = new Color32(200, 200, 200, 128);
				c.m_ColorMultiplier = 1f;
				c.m_FadeDuration = 0.1f;
				return c;
			}
		}

		public bool Equals(ColorBlock other)
		{
			return normalColor == other.normalColor && highlightedColor == other.highlightedColor && pressedColor == other.pressedColor
				&& selectedColor == other.selectedColor && disabledColor == other.disabledColor
				&& colorMultiplier == other.colorMultiplier && fadeDuration == other.fadeDuration;
		}

		public override bool Equals(object obj) { return obj is ColorBlock && Equals((ColorBlock)obj); }
		public override int GetHashCode() { return normalColor.GetHashCode(); }
		public static bool operator ==(ColorBlock a, ColorBlock b) { return a.Equals(b); }
		public static bool operator !=(ColorBlock a, ColorBlock b) { return !a.Equals(b); }
	}

	[Serializable]
	public struct SpriteState
	{
		[SerializeField] private Sprite m_HighlightedSprite;
		[SerializeField] private Sprite m_PressedSprite;
		[SerializeField] private Sprite m_SelectedSprite;
		[SerializeField] private Sprite m_DisabledSprite;

		public Sprite highlightedSprite { get { return m_HighlightedSprite; } set { m_HighlightedSprite = value; } }
		public Sprite pressedSprite { get { return m_PressedSprite; } set { m_PressedSprite = value; } }
		public Sprite selectedSprite { get { return m_SelectedSprite; } set { m_SelectedSprite = value; } }
		public Sprite disabledSprite { get { return m_DisabledSprite; } set { m_DisabledSprite = value; } }
	}

	[Serializable]
	public class AnimationTriggers
	{
		[SerializeField] private string m_NormalTrigger = "Normal";
		[SerializeField] private string m_HighlightedTrigger = "Highlighted";
		[SerializeField] private string m_PressedTrigger = "Pressed";
		[SerializeField] private string m_SelectedTrigger = "Selected";
		[SerializeField] private string m_DisabledTrigger = "Disabled";

		public string normalTrigger { get { return m_NormalTrigger; } set { m_NormalTrigger = value; } }
		public string highlightedTrigger { get { return m_HighlightedTrigger; } set { m_HighlightedTrigger = value; } }
		public string pressedTrigger { get { return m_PressedTrigger; } set { m_PressedTrigger = value; } }
		public string selectedTrigger { get { return m_SelectedTrigger; } set { m_SelectedTrigger = value; } }
		public string disabledTrigger { get { return m_DisabledTrigger; } set { m_DisabledTrigger = value; } }
	}

	[Serializable]
	public struct Navigation
	{
		[Flags]
		public enum Mode
		{
			None = 0,
			Horizontal = 1,
			Vertical = 2,
			Automatic = 3,
			Explicit = 4
		}

		[SerializeField] private Mode m_Mode;
		[SerializeField] private Selectable m_SelectOnUp;
		[SerializeField] private Selectable m_SelectOnDown;
		[SerializeField] private Selectable m_SelectOnLeft;
		[SerializeField] private Selectable m_SelectOnRight;

		public Mode mode { get { return m_Mode; } set { m_Mode = value; } }
		public Selectable selectOnUp { get { return m_SelectOnUp; } set { m_SelectOnUp = value; } }
		public Selectable selectOnDown { get { return m_SelectOnDown; } set { m_SelectOnDown = value; } }
		public Selectable selectOnLeft { get { return m_SelectOnLeft; } set { m_SelectOnLeft = value; } }
		public Selectable selectOnRight { get { return m_SelectOnRight; } set { m_SelectOnRight = value; } }

		public static Navigation defaultNavigation {
			get { Navigation n = new Navigation(); n.m_Mode = Mode.Automatic; return n; }
		}
	}

	// Base of the controls. interactable together with the CanvasGroups above (IsInteractable) decides whether
	// a control reacts. The transition shows the state on the target graphic (tint through its CanvasRenderer,
	// sprite swap through overrideSprite, or animator triggers).
	[DisallowMultipleComponent]
	[RequireComponent(typeof(RectTransform))]
	public class Selectable : UIBehaviour, IMoveHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
	{
		public enum Transition
		{
			None = 0,
			ColorTint = 1,
			SpriteSwap = 2,
			Animation = 3
		}

		protected enum SelectionState
		{
			Normal = 0,
			Highlighted = 1,
			Pressed = 2,
			Selected = 3,
			Disabled = 4
		}

		private static readonly List<Selectable> s_Selectables = new List<Selectable>();

		[SerializeField] private Navigation m_Navigation = Navigation.defaultNavigation;
		[SerializeField] private Transition m_Transition = Transition.ColorTint;
		[SerializeField] private ColorBlock m_Colors = ColorBlock.defaultColorBlock;
		[SerializeField] private SpriteState m_SpriteState;
		[SerializeField] private AnimationTriggers m_AnimationTriggers = new AnimationTriggers();
		[SerializeField] private bool m_Interactable = true;
		[SerializeField] private Graphic m_TargetGraphic;

		[NonSerialized] private bool m_IsPointerInside;
		[NonSerialized] private bool m_IsPointerDown;
		[NonSerialized] private bool m_HasSelection;

		public static List<Selectable> allSelectables {
			get { s_Selectables.RemoveAll(s => s == null); return s_Selectables; }
		}

		public static Selectable[] allSelectablesArray { get { return allSelectables.ToArray(); } }
		public static int allSelectableCount { get { return allSelectables.Count; } }

		public Navigation navigation { get { return m_Navigation; } set { m_Navigation = value; } }
		public Transition transition { get { return m_Transition; } set { m_Transition = value; OnSetProperty(); } }
		public ColorBlock colors { get { return m_Colors; } set { m_Colors = value; OnSetProperty(); } }
		public SpriteState spriteState { get { return m_SpriteState; } set { m_SpriteState = value; OnSetProperty(); } }
		public AnimationTriggers animationTriggers { get { return m_AnimationTriggers; } set { m_AnimationTriggers = value; OnSetProperty(); } }
		public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; OnSetProperty(); } }

		public bool interactable {
			get { return m_Interactable; }
			set {
				if (m_Interactable == value) return;
				m_Interactable = value;
				if (!m_Interactable && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject) {
					EventSystem.current.SetSelectedGameObject(null);
				}
				OnSetProperty();
			}
		}

		public Image image { get { return m_TargetGraphic as Image; } set { m_TargetGraphic = value; } }
		public Animator animator { get { return GetComponent<Animator>(); } }

		protected bool isPointerInside { get { return m_IsPointerInside; } set { m_IsPointerInside = value; } }
		protected bool isPointerDown { get { return m_IsPointerDown; } set { m_IsPointerDown = value; } }
		protected bool hasSelection { get { return m_HasSelection; } set { m_HasSelection = value; } }

		// interactable, and no enabled CanvasGroup above (up to one that ignores its parents) forbids interaction.
		public virtual bool IsInteractable()
		{
			if (!m_Interactable) return false;
			Transform t = transform;
			while (t != null) {
				bool stop = false;
				foreach (CanvasGroup g in t.GetComponents<CanvasGroup>()) {
					if (!g.enabled) continue;
					if (!g.interactable) return false;
					if (g.ignoreParentGroups) stop = true;
				}
				if (stop) break;
				t = t.parent;
			}
			return true;
		}

		protected SelectionState currentSelectionState {
			get {
				if (!IsInteractable()) return SelectionState.Disabled;
				if (m_IsPointerDown) return SelectionState.Pressed;
				if (m_HasSelection) return SelectionState.Selected;
				if (m_IsPointerInside) return SelectionState.Highlighted;
				return SelectionState.Normal;
			}
		}

		protected override void Awake()
		{
			base.Awake();
			if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>();
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			if (!s_Selectables.Contains(this)) s_Selectables.Add(this);
			if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject) m_HasSelection = true;
			m_IsPointerDown = false;
			DoStateTransition(currentSelectionState, true);
		}

		protected override void OnDisable()
		{
			s_Selectables.Remove(this);
			m_IsPointerInside = false;
			m_IsPointerDown = false;
			m_HasSelection = false;
			DoStateTransition(currentSelectionState, true);
			base.OnDisable();
		}

		protected override void OnCanvasGroupChanged()
		{
			OnSetProperty();
		}

		private void OnSetProperty()
		{
			DoStateTransition(currentSelectionState, false);
		}

		protected virtual void InstantClearState()
		{
			m_IsPointerInside = false;
			m_IsPointerDown = false;
			m_HasSelection = false;
			DoStateTransition(SelectionState.Normal, true);
		}

		protected virtual void DoStateTransition(SelectionState state, bool instant)
		{
			if (!gameObject.activeInHierarchy) return;
			Color tint;
			Sprite sprite;
			string trigger;
			switch (state) {
				case SelectionState.Highlighted: tint = m_Colors.highlightedColor; sprite = m_SpriteState.highlightedSprite; trigger = m_AnimationTriggers.highlightedTrigger; break;
				case SelectionState.Pressed: tint = m_Colors.pressedColor; sprite = m_SpriteState.pressedSprite; trigger = m_AnimationTriggers.pressedTrigger; break;
				case SelectionState.Selected: tint = m_Colors.selectedColor; sprite = m_SpriteState.selectedSprite; trigger = m_AnimationTriggers.selectedTrigger; break;
				case SelectionState.Disabled: tint = m_Colors.disabledColor; sprite = m_SpriteState.disabledSprite; trigger = m_AnimationTriggers.disabledTrigger; break;
				default: tint = m_Colors.normalColor; sprite = null; trigger = m_AnimationTriggers.normalTrigger; break;
			}
			switch (m_Transition) {
				case Transition.ColorTint:
					if (m_TargetGraphic != null) m_TargetGraphic.CrossFadeColor(tint * m_Colors.colorMultiplier, instant ? 0f : m_Colors.fadeDuration, true, true);
					break;
				case Transition.SpriteSwap:
					if (image != null) image.overrideSprite = sprite;
					break;
				case Transition.Animation: {
					Animator a = animator;
					if (a == null || !a.isActiveAndEnabled || string.IsNullOrEmpty(trigger)) break;
					a.ResetTrigger(m_AnimationTriggers.normalTrigger);
					a.ResetTrigger(m_AnimationTriggers.highlightedTrigger);
					a.ResetTrigger(m_AnimationTriggers.pressedTrigger);
					a.ResetTrigger(m_AnimationTriggers.selectedTrigger);
					a.ResetTrigger(m_AnimationTriggers.disabledTrigger);
					a.SetTrigger(trigger);
					break;
				}
			}
		}

		public virtual Selectable FindSelectableOnLeft() { return m_Navigation.mode == Navigation.Mode.Explicit ? m_Navigation.selectOnLeft : null; }
		public virtual Selectable FindSelectableOnRight() { return m_Navigation.mode == Navigation.Mode.Explicit ? m_Navigation.selectOnRight : null; }
		public virtual Selectable FindSelectableOnUp() { return m_Navigation.mode == Navigation.Mode.Explicit ? m_Navigation.selectOnUp : null; }
		public virtual Selectable FindSelectableOnDown() { return m_Navigation.mode == Navigation.Mode.Explicit ? m_Navigation.selectOnDown : null; }

		public virtual void OnMove(AxisEventData eventData)
		{
			Selectable next = null;
			switch (eventData.moveDir) {
				case MoveDirection.Left: next = FindSelectableOnLeft(); break;
				case MoveDirection.Right: next = FindSelectableOnRight(); break;
				case MoveDirection.Up: next = FindSelectableOnUp(); break;
				case MoveDirection.Down: next = FindSelectableOnDown(); break;
			}
			if (next != null && next.IsActive()) {
				eventData.selectedObject = next.gameObject;
			}
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			if (IsInteractable() && m_Navigation.mode != Navigation.Mode.None && EventSystem.current != null) {
				EventSystem.current.SetSelectedGameObject(gameObject, eventData);
			}
			m_IsPointerDown = true;
			DoStateTransition(currentSelectionState, false);
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			m_IsPointerDown = false;
			DoStateTransition(currentSelectionState, false);
		}

		public virtual void OnPointerEnter(PointerEventData eventData)
		{
			m_IsPointerInside = true;
			DoStateTransition(currentSelectionState, false);
		}

		public virtual void OnPointerExit(PointerEventData eventData)
		{
			m_IsPointerInside = false;
			DoStateTransition(currentSelectionState, false);
		}

		public virtual void OnSelect(BaseEventData eventData)
		{
			m_HasSelection = true;
			DoStateTransition(currentSelectionState, false);
		}

		public virtual void OnDeselect(BaseEventData eventData)
		{
			m_HasSelection = false;
			DoStateTransition(currentSelectionState, false);
		}

		public virtual void Select()
		{
			if (EventSystem.current == null || EventSystem.current.alreadySelecting) return;
			EventSystem.current.SetSelectedGameObject(gameObject);
		}

		protected bool IsHighlighted() { return IsActive() && IsInteractable() && (m_IsPointerInside || m_HasSelection); }
		protected bool IsPressed() { return IsActive() && IsInteractable() && m_IsPointerDown; }
	}

	// A click (left button) calls onClick while the button is active, enabled and interactable.
	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick {
			get { if (m_OnClick == null) m_OnClick = new ButtonClickedEvent(); return m_OnClick; }
			set { m_OnClick = value; }
		}

		private void Press()
		{
			if (!IsActive() || !IsInteractable()) return;
			onClick.Invoke();
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			Press();
		}

		public virtual void OnSubmit(BaseEventData eventData)
		{
			Press();
			if (!IsActive() || !IsInteractable()) return;
			DoStateTransition(SelectionState.Pressed, false);
		}
	}

	// isOn: setting a different value calls onValueChanged; a click flips it. In a ToggleGroup, turning one on
	// turns the others off, and (unless the group allows switching off) the last one on cannot be turned off.
	[RequireComponent(typeof(RectTransform))]
	public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler, ICanvasElement
	{
		public enum ToggleTransition
		{
			None = 0,
			Fade = 1
		}

		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		public ToggleTransition toggleTransition = ToggleTransition.Fade;
		public Graphic graphic;
		[SerializeField] private ToggleGroup m_Group;
		public ToggleEvent onValueChanged = new ToggleEvent();
		[SerializeField] private bool m_IsOn;

		protected Toggle() { }

		public ToggleGroup group {
			get { return m_Group; }
			set {
				SetToggleGroup(value, true);
				PlayEffect(true);
			}
		}

		public bool isOn {
			get { return m_IsOn; }
			set { Set(value, true); }
		}

		public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

		public virtual void Rebuild(CanvasUpdate executing) { }
		public virtual void LayoutComplete() { }
		public virtual void GraphicUpdateComplete() { }

		protected override void OnEnable()
		{
			base.OnEnable();
			SetToggleGroup(m_Group, false);
			PlayEffect(true);
		}

		protected override void OnDisable()
		{
			SetToggleGroup(null, false);
			base.OnDisable();
		}

		protected override void OnDidApplyAnimationProperties()
		{
			if (graphic != null) {
				bool shownOn = !Mathf.Approximately(graphic.canvasRenderer.GetColor().a, 0f);
				if (m_IsOn != shownOn) {
					m_IsOn = shownOn;
					Set(!shownOn, true);
				}
			}
			base.OnDidApplyAnimationProperties();
		}

		// Leaves the old group; with setMemberValue the field changes too (OnDisable keeps it to rejoin later).
		private void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
		{
			if (m_Group != null) m_Group.UnregisterToggle(this);
			if (setMemberValue) m_Group = newGroup;
			if (newGroup != null && IsActive()) newGroup.RegisterToggle(this);
			if (newGroup != null && m_IsOn && IsActive()) newGroup.NotifyToggleOn(this);
		}

		private void Set(bool value, bool sendCallback)
		{
			if (m_IsOn == value) return;
			m_IsOn = value;
			if (m_Group != null && m_Group.isActiveAndEnabled && IsActive()) {
				if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)) {
					m_IsOn = true;
					m_Group.NotifyToggleOn(this, sendCallback);
				}
			}
			PlayEffect(toggleTransition == ToggleTransition.None);
			if (sendCallback) {
				if (onValueChanged == null) onValueChanged = new ToggleEvent();
				onValueChanged.Invoke(m_IsOn);
			}
		}

		// The check mark fades in or out (its CanvasRenderer alpha).
		private void PlayEffect(bool instant)
		{
			if (graphic == null) return;
			graphic.CrossFadeAlpha(m_IsOn ? 1f : 0f, instant ? 0f : 0.1f, true);
		}

		protected override void Start()
		{
			base.Start();
			PlayEffect(true);
		}

		private void InternalToggle()
		{
			if (!IsActive() || !IsInteractable()) return;
			isOn = !isOn;
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			InternalToggle();
		}

		public virtual void OnSubmit(BaseEventData eventData)
		{
			InternalToggle();
		}
	}

	[DisallowMultipleComponent]
	public class ToggleGroup : UIBehaviour
	{
		[SerializeField] private bool m_AllowSwitchOff;

		[NonSerialized] private List<Toggle> m_Toggles = new List<Toggle>();

		protected ToggleGroup() { }

		public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

		private List<Toggle> toggles {
			get {
				if (m_Toggles == null) m_Toggles = new List<Toggle>();
				m_Toggles.RemoveAll(t => t == null);
				return m_Toggles;
			}
		}

		protected override void Start()
		{
			EnsureValidState();
			base.Start();
		}

		protected override void OnEnable()
		{
			EnsureValidState();
			base.OnEnable();
		}

		// Turns every other toggle of the group off (a toggle not registered yet is registered first).
		public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
		{
			if (toggle != null && !toggles.Contains(toggle)) toggles.Add(toggle);
			foreach (Toggle t in toggles.ToArray()) {
				if (t == toggle) continue;
				if (sendCallback) t.isOn = false;
				else t.SetIsOnWithoutNotify(false);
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

		// Without allowSwitchOff one toggle must be on; with several on, only the first stays on.
		public void EnsureValidState()
		{
			List<Toggle> list = toggles;
			if (!m_AllowSwitchOff && !AnyTogglesOn() && list.Count != 0) {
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

		public IEnumerable<Toggle> ActiveToggles() { return toggles.FindAll(t => t.isOn); }

		public Toggle GetFirstActiveToggle() { return toggles.Find(t => t.isOn); }

		public void SetAllTogglesOff(bool sendCallback = true)
		{
			bool old = m_AllowSwitchOff;
			m_AllowSwitchOff = true;
			foreach (Toggle t in toggles.ToArray()) {
				if (sendCallback) t.isOn = false;
				else t.SetIsOnWithoutNotify(false);
			}
			m_AllowSwitchOff = old;
		}
	}

	// value stays within minValue..maxValue (rounded with wholeNumbers); a different value calls onValueChanged.
	// Dragging or pressing on the slider sets the value from the pointer position along the slider.
	[RequireComponent(typeof(RectTransform))]
	public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler, ICanvasElement
	{
		public enum Direction
		{
			LeftToRight = 0,
			RightToLeft = 1,
			BottomToTop = 2,
			TopToBottom = 3
		}

		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField] private RectTransform m_FillRect;
		[SerializeField] private RectTransform m_HandleRect;
		[SerializeField] private Direction m_Direction = Direction.LeftToRight;
		[SerializeField] private float m_MinValue;
		[SerializeField] private float m_MaxValue = 1f;
		[SerializeField] private bool m_WholeNumbers;
		[SerializeField] protected float m_Value;
		[SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

		protected Slider() { }

		public RectTransform fillRect { get { return m_FillRect; } set { m_FillRect = value; UpdateVisuals(); } }
		public RectTransform handleRect { get { return m_HandleRect; } set { m_HandleRect = value; UpdateVisuals(); } }
		public Direction direction { get { return m_Direction; } set { m_Direction = value; UpdateVisuals(); } }

		public float minValue {
			get { return m_MinValue; }
			set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value); UpdateVisuals(); }
		}

		public float maxValue {
			get { return m_MaxValue; }
			set { if (m_MaxValue == value) return; m_MaxValue = value; Set(m_Value); UpdateVisuals(); }
		}

		public bool wholeNumbers {
			get { return m_WholeNumbers; }
			set { if (m_WholeNumbers == value) return; m_WholeNumbers = value; Set(m_Value); UpdateVisuals(); }
		}

		public virtual float value {
			get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; }
			set { Set(value); }
		}

		public virtual void SetValueWithoutNotify(float input) { Set(input, false); }

		public float normalizedValue {
			get {
				if (Mathf.Approximately(minValue, maxValue)) return 0f;
				return Mathf.InverseLerp(minValue, maxValue, value);
			}
			set { this.value = Mathf.Lerp(minValue, maxValue, value); }
		}

		public SliderEvent onValueChanged {
			get { if (m_OnValueChanged == null) m_OnValueChanged = new SliderEvent(); return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public virtual void Rebuild(CanvasUpdate executing) { }
		public virtual void LayoutComplete() { }
		public virtual void GraphicUpdateComplete() { }

		private float ClampValue(float input)
		{
			float v = Mathf.Clamp(input, minValue, maxValue);
			if (m_WholeNumbers) v = Mathf.Round(v);
			return v;
		}

		protected virtual void Set(float input, bool sendCallback = true)
		{
			float newValue = ClampValue(input);
			if (m_Value == newValue) return;
			m_Value = newValue;
			UpdateVisuals();
			if (sendCallback) onValueChanged.Invoke(newValue);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			Set(m_Value, false);
			UpdateVisuals();
		}

		private int axis { get { return m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft ? 0 : 1; } }
		private bool reverseValue { get { return m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom; } }

		// The fill stretches from the start to the value (or an Image of type Filled takes fillAmount);
		// the handle's anchors sit at the value.
		private void UpdateVisuals()
		{
			float nv = normalizedValue;
			if (m_FillRect != null) {
				Image fillImage = m_FillRect.GetComponent<Image>();
				Vector2 anchorMin = Vector2.zero;
				Vector2 anchorMax = Vector2.one;
				if (fillImage != null && fillImage.type == Image.Type.Filled) {
					fillImage.fillAmount = nv;
				} else if (reverseValue) {
					anchorMin[axis] = 1f - nv;
				} else {
					anchorMax[axis] = nv;
				}
				m_FillRect.anchorMin = anchorMin;
				m_FillRect.anchorMax = anchorMax;
			}
			if (m_HandleRect != null) {
				Vector2 anchorMin = Vector2.zero;
				Vector2 anchorMax = Vector2.one;
				anchorMin[axis] = anchorMax[axis] = reverseValue ? 1f - nv : nv;
				m_HandleRect.anchorMin = anchorMin;
				m_HandleRect.anchorMax = anchorMax;
			}
		}

		private void UpdateDrag(PointerEventData eventData, Camera cam)
		{
			RectTransform clickRect = m_HandleRect != null && m_HandleRect.parent is RectTransform ? (RectTransform)m_HandleRect.parent
				: (m_FillRect != null && m_FillRect.parent is RectTransform ? (RectTransform)m_FillRect.parent : transform as RectTransform);
			if (clickRect == null) return;
			Rect r = clickRect.rect;
			if (r.size[axis] <= 0f) return;
			Vector2 local;
			if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(clickRect, eventData.position, cam, out local)) return;
			float val = Mathf.Clamp01((local[axis] - r.position[axis]) / r.size[axis]);
			normalizedValue = reverseValue ? 1f - val : val;
		}

		private bool MayDrag(PointerEventData eventData)
		{
			return IsActive() && IsInteractable() && eventData.button == PointerEventData.InputButton.Left;
		}

		public override void OnPointerDown(PointerEventData eventData)
		{
			if (!MayDrag(eventData)) return;
			base.OnPointerDown(eventData);
			UpdateDrag(eventData, eventData.pressEventCamera);
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (!MayDrag(eventData)) return;
			UpdateDrag(eventData, eventData.pressEventCamera);
		}

		public virtual void OnInitializePotentialDrag(PointerEventData eventData)
		{
			eventData.useDragThreshold = false;
		}

		public override void OnMove(AxisEventData eventData)
		{
			if (!IsActive() || !IsInteractable()) {
				base.OnMove(eventData);
				return;
			}
			float step = m_WholeNumbers ? 1f : (maxValue - minValue) * 0.1f;
			bool horizontal = axis == 0;
			switch (eventData.moveDir) {
				case MoveDirection.Left: if (horizontal) { Set(reverseValue ? value + step : value - step); return; } break;
				case MoveDirection.Right: if (horizontal) { Set(reverseValue ? value - step : value + step); return; } break;
				case MoveDirection.Up: if (!horizontal) { Set(reverseValue ? value - step : value + step); return; } break;
				case MoveDirection.Down: if (!horizontal) { Set(reverseValue ? value + step : value - step); return; } break;
			}
			base.OnMove(eventData);
		}

		public void SetDirection(Direction direction, bool includeRectLayouts)
		{
			m_Direction = direction;
			UpdateVisuals();
		}
	}

	// value 0..1 (stepped with numberOfSteps), size 0..1; a different value calls onValueChanged.
	[RequireComponent(typeof(RectTransform))]
	public class Scrollbar : Selectable, IBeginDragHandler, IDragHandler, IInitializePotentialDragHandler, ICanvasElement
	{
		public enum Direction
		{
			LeftToRight = 0,
			RightToLeft = 1,
			BottomToTop = 2,
			TopToBottom = 3
		}

		[Serializable]
		public class ScrollEvent : UnityEvent<float> { }

		[SerializeField] private RectTransform m_HandleRect;
		[SerializeField] private Direction m_Direction = Direction.LeftToRight;
		[Range(0f, 1f)] [SerializeField] private float m_Value;
		[Range(0f, 1f)] [SerializeField] private float m_Size = 0.2f;
		[Range(0, 11)] [SerializeField] private int m_NumberOfSteps;
		[SerializeField] private ScrollEvent m_OnValueChanged = new ScrollEvent();

		protected Scrollbar() { }

		public RectTransform handleRect { get { return m_HandleRect; } set { m_HandleRect = value; UpdateVisuals(); } }
		public Direction direction { get { return m_Direction; } set { m_Direction = value; UpdateVisuals(); } }

		public float value {
			get {
				float v = m_Value;
				if (m_NumberOfSteps > 1) v = Mathf.Round(v * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1);
				return v;
			}
			set { Set(value); }
		}

		public virtual void SetValueWithoutNotify(float input) { Set(input, false); }

		public float size { get { return m_Size; } set { m_Size = Mathf.Clamp01(value); UpdateVisuals(); } }
		public int numberOfSteps { get { return m_NumberOfSteps; } set { m_NumberOfSteps = value; Set(m_Value); UpdateVisuals(); } }

		public ScrollEvent onValueChanged {
			get { if (m_OnValueChanged == null) m_OnValueChanged = new ScrollEvent(); return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public virtual void Rebuild(CanvasUpdate executing) { }
		public virtual void LayoutComplete() { }
		public virtual void GraphicUpdateComplete() { }

		private void Set(float input, bool sendCallback = true)
		{
			float current = m_Value;
			m_Value = Mathf.Clamp01(input);
			if (current == value) return;
			UpdateVisuals();
			if (sendCallback) onValueChanged.Invoke(value);
		}

		private int axis { get { return m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft ? 0 : 1; } }
		private bool reverseValue { get { return m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom; } }

		private void UpdateVisuals()
		{
			if (m_HandleRect == null) return;
			Vector2 anchorMin = Vector2.zero;
			Vector2 anchorMax = Vector2.one;
			float movement = Mathf.Clamp01(value) * (1f - m_Size);
			if (reverseValue) {
				anchorMin[axis] = 1f - movement - m_Size;
				anchorMax[axis] = 1f - movement;
			} else {
				anchorMin[axis] = movement;
				anchorMax[axis] = movement + m_Size;
			}
			m_HandleRect.anchorMin = anchorMin;
			m_HandleRect.anchorMax = anchorMax;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			Set(m_Value, false);
			UpdateVisuals();
		}

		[NonSerialized] private Vector2 m_Offset;

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
			m_Offset = Vector2.zero;
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
			RectTransform container = m_HandleRect != null && m_HandleRect.parent is RectTransform ? (RectTransform)m_HandleRect.parent : transform as RectTransform;
			if (container == null) return;
			Vector2 local;
			if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(container, eventData.position, eventData.pressEventCamera, out local)) return;
			Rect r = container.rect;
			float remaining = r.size[axis] * (1f - m_Size);
			if (remaining <= 0f) return;
			float handleStart = local[axis] - r.position[axis] - r.size[axis] * m_Size * 0.5f - m_Offset[axis];
			float v = Mathf.Clamp01(handleStart / remaining);
			Set(reverseValue ? 1f - v : v);
		}

		public virtual void OnInitializePotentialDrag(PointerEventData eventData)
		{
			eventData.useDragThreshold = false;
		}
	}
}
