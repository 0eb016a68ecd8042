// Stand-in for the Unity engine: UnityEngine.UI.ScrollRect (content moved by normalized positions, drags,
// scroll wheel, inertia and elastic/clamped limits; the content's bounds are measured in the viewport's space).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[SelectionBase]
	[ExecuteAlways]
	[DisallowMultipleComponent]
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler, ICanvasElement, ILayoutElement
	{
		public enum MovementType
		{
			Unrestricted = 0,
			Elastic = 1,
			Clamped = 2
		}

		public enum ScrollbarVisibility
		{
			Permanent = 0,
			AutoHide = 1,
			AutoHideAndExpandViewport = 2
		}

		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2> { }

		[SerializeField] private RectTransform m_Content;
		[SerializeField] private bool m_Horizontal = true;
		[SerializeField] private bool m_Vertical = true;
		[SerializeField] private MovementType m_MovementType = MovementType.Elastic;
		[SerializeField] private float m_Elasticity = 0.1f;
		[SerializeField] private bool m_Inertia = true;
		[SerializeField] private float m_DecelerationRate = 0.135f;
		[SerializeField] private float m_ScrollSensitivity = 1f;
		[SerializeField] private RectTransform m_Viewport;
		[SerializeField] private Scrollbar m_HorizontalScrollbar;
		[SerializeField] private Scrollbar m_VerticalScrollbar;
		[SerializeField] private ScrollbarVisibility m_HorizontalScrollbarVisibility;
		[SerializeField] private ScrollbarVisibility m_VerticalScrollbarVisibility;
		[SerializeField] private float m_HorizontalScrollbarSpacing;
		[SerializeField] private float m_VerticalScrollbarSpacing;
		[SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

		[NonSerialized] private Vector2 m_PointerStartLocalCursor;
		[NonSerialized] protected Vector2 m_ContentStartPosition;
		[NonSerialized] protected Bounds m_ContentBounds;
		[NonSerialized] protected Bounds m_ViewBounds;
		[NonSerialized] private Vector2 m_Velocity;
		[NonSerialized] private bool m_Dragging;
		[NonSerialized] private bool m_Scrolling;
		[NonSerialized] private Vector2 m_PrevPosition;
		[NonSerialized] private Bounds m_PrevContentBounds;
		[NonSerialized] private Bounds m_PrevViewBounds;
		[NonSerialized] private bool m_HasRebuiltLayout;
		[NonSerialized] private Scrollbar m_ListeningHorizontal;
		[NonSerialized] private Scrollbar m_ListeningVertical;

		protected ScrollRect() { }

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
		public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
		public MovementType movementType { get { return m_MovementType; } set { m_MovementType = value; } }
		public float elasticity { get { return m_Elasticity; } set { m_Elasticity = value; } }
		public bool inertia { get { return m_Inertia; } set { m_Inertia = value; } }
		public float decelerationRate { get { return m_DecelerationRate; } set { m_DecelerationRate = value; } }
		public float scrollSensitivity { get { return m_ScrollSensitivity; } set { m_ScrollSensitivity = value; } }
		public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
		public ScrollbarVisibility horizontalScrollbarVisibility { get { return m_HorizontalScrollbarVisibility; } set { m_HorizontalScrollbarVisibility = value; } }
		public ScrollbarVisibility verticalScrollbarVisibility { get { return m_VerticalScrollbarVisibility; } set { m_VerticalScrollbarVisibility = value; } }
		public float horizontalScrollbarSpacing { get { return m_HorizontalScrollbarSpacing; } set { m_HorizontalScrollbarSpacing = value; } }
		public float verticalScrollbarSpacing { get { return m_VerticalScrollbarSpacing; } set { m_VerticalScrollbarSpacing = value; } }

		public Scrollbar horizontalScrollbar {
			get { return m_HorizontalScrollbar; }
			set { m_HorizontalScrollbar = value; ListenToScrollbars(); }
		}

		public Scrollbar verticalScrollbar {
			get { return m_VerticalScrollbar; }
			set { m_VerticalScrollbar = value; ListenToScrollbars(); }
		}

		public ScrollRectEvent onValueChanged {
			get { if (m_OnValueChanged == null) m_OnValueChanged = new ScrollRectEvent(); return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }

		// The viewport, or this object's own rect when there is none.
		protected RectTransform viewRect {
			get { return m_Viewport != null ? m_Viewport : transform as RectTransform; }
		}

		private RectTransform rectTransform { get { return transform as RectTransform; } }

		public virtual void Rebuild(CanvasUpdate executing)
		{
			if (executing == CanvasUpdate.PostLayout) {
				UpdateBounds();
				UpdateScrollbars(Vector2.zero);
				UpdatePrevData();
				m_HasRebuiltLayout = true;
			}
		}

		public virtual void LayoutComplete() { }
		public virtual void GraphicUpdateComplete() { }

		protected override void OnEnable()
		{
			base.OnEnable();
			m_HasRebuiltLayout = false;
			ListenToScrollbars();
		}

		protected override void OnDisable()
		{
			StopListening();
			m_Dragging = false;
			m_Scrolling = false;
			m_HasRebuiltLayout = false;
			m_Velocity = Vector2.zero;
			base.OnDisable();
		}

		private void ListenToScrollbars()
		{
			StopListening();
			if (!IsActive()) return;
			if (m_HorizontalScrollbar != null) {
				m_HorizontalScrollbar.onValueChanged.AddListener(SetHorizontalNormalizedPosition);
				m_ListeningHorizontal = m_HorizontalScrollbar;
			}
			if (m_VerticalScrollbar != null) {
				m_VerticalScrollbar.onValueChanged.AddListener(SetVerticalNormalizedPosition);
				m_ListeningVertical = m_VerticalScrollbar;
			}
		}

		private void StopListening()
		{
			if (m_ListeningHorizontal != null) m_ListeningHorizontal.onValueChanged.RemoveListener(SetHorizontalNormalizedPosition);
			if (m_ListeningVertical != null) m_ListeningVertical.onValueChanged.RemoveListener(SetVerticalNormalizedPosition);
			m_ListeningHorizontal = null;
			m_ListeningVertical = null;
		}

		public override bool IsActive() { return base.IsActive() && m_Content != null; }

		public virtual void StopMovement() { m_Velocity = Vector2.zero; }

		// Layouts are brought up to date once after the scroll rect is enabled, before positions are measured.
		private void EnsureLayoutHasRebuilt()
		{
			if (m_HasRebuiltLayout) return;
			m_HasRebuiltLayout = true;
			Canvas.ForceUpdateCanvases();
		}

		// ---------------------------------------------------------------- bounds

		protected void UpdateBounds()
		{
			RectTransform view = viewRect;
			if (view == null) {
				m_ViewBounds = new Bounds();
				m_ContentBounds = new Bounds();
				return;
			}
			Rect vr = view.rect;
			m_ViewBounds = new Bounds(new Vector3(vr.center.x, vr.center.y, 0f), new Vector3(vr.size.x, vr.size.y, 0f));
			m_ContentBounds = GetBounds();
			if (m_Content == null) return;

			// A content smaller than the view counts as view-sized, kept in place around its pivot.
			Vector3 size = m_ContentBounds.size;
			Vector3 center = m_ContentBounds.center;
			Vector2 pivot = m_Content.pivot;
			for (int axis = 0; axis < 2; axis++) {
				float excess = m_ViewBounds.size[axis] - size[axis];
				if (excess > 0f) {
					center[axis] -= excess * (pivot[axis] - 0.5f);
					size[axis] = m_ViewBounds.size[axis];
				}
			}
			m_ContentBounds.size = size;
			m_ContentBounds.center = center;
		}

		// The content's rectangle in the view's local space.
		private Bounds GetBounds()
		{
			if (m_Content == null) return new Bounds();
			RectTransform view = viewRect;
			Vector3[] corners = new Vector3[4];
			m_Content.GetWorldCorners(corners);
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
			for (int i = 0; i < 4; i++) {
				Vector3 p = view.InverseTransformPoint(corners[i]);
				min = Vector3.Min(p, min);
				max = Vector3.Max(p, max);
			}
			Bounds b = new Bounds(min, Vector3.zero);
			b.Encapsulate(max);
			return b;
		}

		// How far the content (moved by delta) must move back to stay within the view's limits.
		private Vector2 CalculateOffset(Vector2 delta)
		{
			Vector2 offset = Vector2.zero;
			if (m_MovementType == MovementType.Unrestricted) return offset;
			Vector2 min = m_ContentBounds.min;
			Vector2 max = m_ContentBounds.max;
			if (m_Horizontal) {
				min.x += delta.x;
				max.x += delta.x;
				float toMin = m_ViewBounds.min.x - min.x;
				float toMax = m_ViewBounds.max.x - max.x;
				if (toMin < -0.001f) offset.x = toMin;
				else if (toMax > 0.001f) offset.x = toMax;
			}
			if (m_Vertical) {
				min.y += delta.y;
				max.y += delta.y;
				float toMin = m_ViewBounds.min.y - min.y;
				float toMax = m_ViewBounds.max.y - max.y;
				if (toMax > 0.001f) offset.y = toMax;
				else if (toMin < -0.001f) offset.y = toMin;
			}
			return offset;
		}

		// Pulling past a limit moves the content less and less (a rubber band).
		private static float RubberDelta(float overStretching, float viewSize)
		{
			if (viewSize <= 0f) return 0f;
			return (1f - 1f / (Math.Abs(overStretching) * 0.55f / viewSize + 1f)) * viewSize * Math.Sign(overStretching);
		}

		protected virtual void SetContentAnchoredPosition(Vector2 position)
		{
			if (!m_Horizontal) position.x = m_Content.anchoredPosition.x;
			if (!m_Vertical) position.y = m_Content.anchoredPosition.y;
			if (position != m_Content.anchoredPosition) {
				m_Content.anchoredPosition = position;
				UpdateBounds();
			}
		}

		// ---------------------------------------------------------------- normalized positions

		// 0 = left (or bottom) end shown, 1 = right (or top) end shown.
		public Vector2 normalizedPosition {
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set {
				SetNormalizedPosition(value.x, 0);
				SetNormalizedPosition(value.y, 1);
			}
		}

		public float horizontalNormalizedPosition {
			get { return GetNormalizedPosition(0); }
			set { SetNormalizedPosition(value, 0); }
		}

		public float verticalNormalizedPosition {
			get { return GetNormalizedPosition(1); }
			set { SetNormalizedPosition(value, 1); }
		}

		private float GetNormalizedPosition(int axis)
		{
			UpdateBounds();
			float contentSize = m_ContentBounds.size[axis], viewSize = m_ViewBounds.size[axis];
			float contentMin = m_ContentBounds.min[axis], viewMin = m_ViewBounds.min[axis];
			if (contentSize <= viewSize || Mathf.Approximately(contentSize, viewSize)) return viewMin > contentMin ? 1f : 0f;
			return (viewMin - contentMin) / (contentSize - viewSize);
		}

		private void SetHorizontalNormalizedPosition(float value) { SetNormalizedPosition(value, 0); }
		private void SetVerticalNormalizedPosition(float value) { SetNormalizedPosition(value, 1); }

		// Moves content.localPosition so that the given share of the hidden part lies before the view.
		protected virtual void SetNormalizedPosition(float value, int axis)
		{
			if (m_Content == null) return;
			EnsureLayoutHasRebuilt();
			UpdateBounds();
			float hidden = m_ContentBounds.size[axis] - m_ViewBounds.size[axis];
			float contentBoundsMin = m_ViewBounds.min[axis] - value * hidden;
			Vector3 local = m_Content.localPosition;
			float newLocal = local[axis] + contentBoundsMin - m_ContentBounds.min[axis];
			if (Math.Abs(local[axis] - newLocal) > 0.01f) {
				local[axis] = newLocal;
				m_Content.localPosition = local;
				m_Velocity[axis] = 0f;
				UpdateBounds();
			}
		}

		// ---------------------------------------------------------------- pointer

		public virtual void OnInitializePotentialDrag(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			m_Velocity = Vector2.zero;
		}

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
			UpdateBounds();
			m_PointerStartLocalCursor = Vector2.zero;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out m_PointerStartLocalCursor);
			m_ContentStartPosition = m_Content.anchoredPosition;
			m_Dragging = true;
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			m_Dragging = false;
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
			Vector2 local;
			if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out local)) return;
			UpdateBounds();
			Vector2 position = m_ContentStartPosition + (local - m_PointerStartLocalCursor);
			Vector2 offset = CalculateOffset(position - m_Content.anchoredPosition);
			position += offset;
			if (m_MovementType == MovementType.Elastic) {
				if (offset.x != 0f) position.x -= RubberDelta(offset.x, m_ViewBounds.size.x);
				if (offset.y != 0f) position.y -= RubberDelta(offset.y, m_ViewBounds.size.y);
			}
			SetContentAnchoredPosition(position);
		}

		public virtual void OnScroll(PointerEventData data)
		{
			if (!IsActive()) return;
			EnsureLayoutHasRebuilt();
			UpdateBounds();
			Vector2 delta = data.scrollDelta;
			delta.y *= -1f;
			if (m_Vertical && !m_Horizontal) {
				if (Math.Abs(delta.x) > Math.Abs(delta.y)) delta.y = delta.x;
				delta.x = 0f;
			}
			if (m_Horizontal && !m_Vertical) {
				if (Math.Abs(delta.y) > Math.Abs(delta.x)) delta.x = delta.y;
				delta.y = 0f;
			}
			if (data.IsScrolling()) m_Scrolling = true;
			Vector2 position = m_Content.anchoredPosition + delta * m_ScrollSensitivity;
			if (m_MovementType == MovementType.Clamped) position += CalculateOffset(position - m_Content.anchoredPosition);
			SetContentAnchoredPosition(position);
			UpdateBounds();
		}

		// ---------------------------------------------------------------- per frame

		// Inertia after a drag (velocity shrinks by decelerationRate per second) and the elastic return
		// when the content is past a limit, on unscaled time.
		protected virtual void LateUpdate()
		{
			CanvasFrameUpdate.Run();
			if (m_Content == null) return;
			EnsureLayoutHasRebuilt();
			UpdateBounds();
			float dt = Time.unscaledDeltaTime;
			Vector2 offset = CalculateOffset(Vector2.zero);
			if (dt > 0f) {
				if (!m_Dragging && (offset != Vector2.zero || m_Velocity != Vector2.zero)) {
					Vector2 position = m_Content.anchoredPosition;
					for (int axis = 0; axis < 2; axis++) {
						if (m_MovementType == MovementType.Elastic && offset[axis] != 0f) {
							float speed = m_Velocity[axis];
							float smoothTime = m_Elasticity;
							if (m_Scrolling) smoothTime *= 3f;
							position[axis] = Mathf.SmoothDamp(m_Content.anchoredPosition[axis], m_Content.anchoredPosition[axis] + offset[axis], ref speed, smoothTime, Mathf.Infinity, dt);
							if (Math.Abs(speed) < 1f) speed = 0f;
							m_Velocity[axis] = speed;
						} else if (m_Inertia) {
							float v = m_Velocity[axis] * (float)Math.Pow(m_DecelerationRate, dt);
							if (Math.Abs(v) < 1f) v = 0f;
							m_Velocity[axis] = v;
							position[axis] += v * dt;
						} else {
							m_Velocity[axis] = 0f;
						}
					}
					if (m_MovementType == MovementType.Clamped) {
						offset = CalculateOffset(position - m_Content.anchoredPosition);
						position += offset;
					}
					SetContentAnchoredPosition(position);
				}
				if (m_Dragging && m_Inertia) {
					Vector2 newVelocity = (m_Content.anchoredPosition - m_PrevPosition) / dt;
					m_Velocity = Vector2.Lerp(m_Velocity, newVelocity, dt * 10f);
				}
			}
			if (m_ViewBounds != m_PrevViewBounds || m_ContentBounds != m_PrevContentBounds || m_Content.anchoredPosition != m_PrevPosition) {
				UpdateScrollbars(offset);
				onValueChanged.Invoke(normalizedPosition);
				UpdatePrevData();
			}
			m_Scrolling = false;
		}

		private void UpdatePrevData()
		{
			m_PrevPosition = m_Content != null ? m_Content.anchoredPosition : Vector2.zero;
			m_PrevViewBounds = m_ViewBounds;
			m_PrevContentBounds = m_ContentBounds;
		}

		private void UpdateScrollbars(Vector2 offset)
		{
			if (m_HorizontalScrollbar != null) {
				float cs = m_ContentBounds.size.x;
				m_HorizontalScrollbar.size = cs > 0f ? Mathf.Clamp01((m_ViewBounds.size.x - Math.Abs(offset.x)) / cs) : 1f;
				m_HorizontalScrollbar.SetValueWithoutNotify(horizontalNormalizedPosition);
			}
			if (m_VerticalScrollbar != null) {
				float cs = m_ContentBounds.size.y;
				m_VerticalScrollbar.size = cs > 0f ? Mathf.Clamp01((m_ViewBounds.size.y - Math.Abs(offset.y)) / cs) : 1f;
				m_VerticalScrollbar.SetValueWithoutNotify(verticalNormalizedPosition);
			}
		}

		// ---------------------------------------------------------------- layout element (gives no sizes)

		public virtual void CalculateLayoutInputHorizontal() { }
		public virtual void CalculateLayoutInputVertical() { }
		public virtual float minWidth { get { return -1f; } }
		public virtual float preferredWidth { get { return -1f; } }
		public virtual float flexibleWidth { get { return -1f; } }
		public virtual float minHeight { get { return -1f; } }
		public virtual float preferredHeight { get { return -1f; } }
		public virtual float flexibleHeight { get { return -1f; } }
		public virtual int layoutPriority { get { return -1; } }
	}
}
