// Stand-in for the Unity engine: UnityEngine.UI auto layout (layout groups, LayoutElement, ContentSizeFitter,
// LayoutRebuilder, LayoutUtility). Layouts run once a frame (LateUpdate) and on Canvas.ForceUpdateCanvases.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public interface ILayoutElement
	{
		void CalculateLayoutInputHorizontal();
		void CalculateLayoutInputVertical();
		float minWidth { get; }
		float preferredWidth { get; }
		float flexibleWidth { get; }
		float minHeight { get; }
		float preferredHeight { get; }
		float flexibleHeight { get; }
		int layoutPriority { get; }
	}

	public interface ILayoutController
	{
		void SetLayoutHorizontal();
		void SetLayoutVertical();
	}

	public interface ILayoutGroup : ILayoutController { }
	public interface ILayoutSelfController : ILayoutController { }

	public interface ILayoutIgnorer
	{
		bool ignoreLayout { get; }
	}

	// Min, preferred and flexible sizes of a RectTransform from the layout elements on its GameObject:
	// the element with the highest layoutPriority that gives a value (>= 0) wins; on a tie the larger value.
	public static class LayoutUtility
	{
		public static float GetMinSize(RectTransform rect, int axis) { return axis == 0 ? GetMinWidth(rect) : GetMinHeight(rect); }
		public static float GetPreferredSize(RectTransform rect, int axis) { return axis == 0 ? GetPreferredWidth(rect) : GetPreferredHeight(rect); }
		public static float GetFlexibleSize(RectTransform rect, int axis) { return axis == 0 ? GetFlexibleWidth(rect) : GetFlexibleHeight(rect); }

		public static float GetMinWidth(RectTransform rect) { return GetLayoutProperty(rect, e => e.minWidth, 0f); }
		public static float GetMinHeight(RectTransform rect) { return GetLayoutProperty(rect, e => e.minHeight, 0f); }

		// Never below the minimum size.
		public static float GetPreferredWidth(RectTransform rect)
		{
			return Math.Max(GetLayoutProperty(rect, e => e.minWidth, 0f), GetLayoutProperty(rect, e => e.preferredWidth, 0f));
		}

		public static float GetPreferredHeight(RectTransform rect)
		{
			return Math.Max(GetLayoutProperty(rect, e => e.minHeight, 0f), GetLayoutProperty(rect, e => e.preferredHeight, 0f));
		}

		public static float GetFlexibleWidth(RectTransform rect) { return GetLayoutProperty(rect, e => e.flexibleWidth, 0f); }
		public static float GetFlexibleHeight(RectTransform rect) { return GetLayoutProperty(rect, e => e.flexibleHeight, 0f); }

		public static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue)
		{
			ILayoutElement source;
			return GetLayoutProperty(rect, property, defaultValue, out source);
		}

		public static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue, out ILayoutElement source)
		{
			source = null;
			if (rect == null) return 0f;
			float result = defaultValue;
			int bestPriority = int.MinValue;
			foreach (Component c in rect.GetComponents<Component>()) {
				ILayoutElement e = c as ILayoutElement;
				if (e == null) continue;
				Behaviour b = c as Behaviour;
				if (b != null && !b.isActiveAndEnabled) continue;
				int priority = e.layoutPriority;
				if (priority < bestPriority) continue;
				float value = property(e);
				if (value < 0f) continue;
				if (priority > bestPriority) {
					result = value;
					bestPriority = priority;
					source = e;
				} else if (value > result) {
					result = value;
					source = e;
				}
			}
			return result;
		}
	}

	// Runs the layout of a hierarchy: for widths then heights, sizes are worked out from the leaves up, then
	// set from the root down (fitters size their own rect, groups place and size their children).
	public class LayoutRebuilder
	{
		private static bool s_Rebuilding;
		private static bool s_Dirty = true;

		public static void MarkLayoutForRebuild(RectTransform rect) { s_Dirty = true; }

		internal static bool isDirty { get { return s_Dirty; } }

		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
		{
			if (layoutRoot == null) return;
			Rebuild(layoutRoot);
		}

		// Every layout under an active layout group or fitter.
		internal static void RebuildAll()
		{
			if (s_Rebuilding) return;
			List<RectTransform> roots = new List<RectTransform>();
			HashSet<RectTransform> seen = new HashSet<RectTransform>();
			foreach (LayoutGroup g in Object.FindObjectsOfType<LayoutGroup>()) AddRoot(g, roots, seen);
			foreach (ContentSizeFitter f in Object.FindObjectsOfType<ContentSizeFitter>()) AddRoot(f, roots, seen);
			foreach (AspectRatioFitter f in Object.FindObjectsOfType<AspectRatioFitter>()) AddRoot(f, roots, seen);
			foreach (RectTransform root in roots) Rebuild(root);
			s_Dirty = false;
		}

		private static void AddRoot(UIBehaviour controller, List<RectTransform> roots, HashSet<RectTransform> seen)
		{
			if (controller == null || !controller.IsActive()) return;
			RectTransform rt = controller.transform as RectTransform;
			if (rt == null) return;
			// Go up while the parent's layout group drives this one.
			while (true) {
				RectTransform parent = rt.parent as RectTransform;
				if (parent == null || !HasActive<ILayoutGroup>(parent)) break;
				rt = parent;
			}
			if (seen.Add(rt)) roots.Add(rt);
		}

		private static bool HasActive<T>(Transform t) where T : class
		{
			foreach (Component c in t.GetComponents<Component>()) {
				if (!(c is T)) continue;
				Behaviour b = c as Behaviour;
				if (b == null || b.isActiveAndEnabled) return true;
			}
			return false;
		}

		private static void Rebuild(RectTransform root)
		{
			if (s_Rebuilding) return;
			s_Rebuilding = true;
			try {
				CalculateInputs(root, 0);
				SetLayouts(root, 0);
				CalculateInputs(root, 1);
				SetLayouts(root, 1);
			} finally {
				s_Rebuilding = false;
			}
		}

		private static List<T> ActiveComponents<T>(Transform t) where T : class
		{
			List<T> list = new List<T>();
			foreach (Component c in t.GetComponents<Component>()) {
				T item = c as T;
				if (item == null) continue;
				Behaviour b = c as Behaviour;
				if (b != null && !b.isActiveAndEnabled) continue;
				list.Add(item);
			}
			return list;
		}

		private static void CalculateInputs(Transform t, int axis)
		{
			if (!t.gameObject.activeInHierarchy) return;
			for (int i = 0; i < t.childCount; i++) CalculateInputs(t.GetChild(i), axis);
			foreach (ILayoutElement e in ActiveComponents<ILayoutElement>(t)) {
				if (axis == 0) e.CalculateLayoutInputHorizontal();
				else e.CalculateLayoutInputVertical();
			}
		}

		private static void SetLayouts(Transform t, int axis)
		{
			if (!t.gameObject.activeInHierarchy) return;
			foreach (ILayoutSelfController c in ActiveComponents<ILayoutSelfController>(t)) {
				if (axis == 0) c.SetLayoutHorizontal();
				else c.SetLayoutVertical();
			}
			foreach (ILayoutGroup g in ActiveComponents<ILayoutGroup>(t)) {
				if (axis == 0) g.SetLayoutHorizontal();
				else g.SetLayoutVertical();
			}
			for (int i = 0; i < t.childCount; i++) SetLayouts(t.GetChild(i), axis);
		}
	}

	[DisallowMultipleComponent]
	[RequireComponent(typeof(RectTransform))]
	public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutGroup
	{
		[SerializeField] protected RectOffset m_Padding = new RectOffset();
		[SerializeField] protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;

		[NonSerialized] private List<RectTransform> m_RectChildren = new List<RectTransform>();
		[NonSerialized] private Vector2 m_TotalMinSize;
		[NonSerialized] private Vector2 m_TotalPreferredSize;
		[NonSerialized] private Vector2 m_TotalFlexibleSize;

		protected LayoutGroup()
		{
			if (m_Padding == null) m_Padding = new RectOffset();
		}

		public RectOffset padding {
			get { if (m_Padding == null) m_Padding = new RectOffset(); return m_Padding; }
			set { m_Padding = value; SetDirty(); }
		}

		public TextAnchor childAlignment { get { return m_ChildAlignment; } set { m_ChildAlignment = value; SetDirty(); } }

		protected RectTransform rectTransform { get { return transform as RectTransform; } }

		// The children that take part: active, with a RectTransform, not ignoring layout.
		protected List<RectTransform> rectChildren {
			get {
				if (m_RectChildren == null) m_RectChildren = new List<RectTransform>();
				return m_RectChildren;
			}
		}

		public virtual void CalculateLayoutInputHorizontal()
		{
			rectChildren.Clear();
			for (int i = 0; i < transform.childCount; i++) {
				RectTransform child = transform.GetChild(i) as RectTransform;
				if (child == null || !child.gameObject.activeInHierarchy) continue;
				bool ignore = false;
				foreach (Component c in child.GetComponents<Component>()) {
					ILayoutIgnorer ig = c as ILayoutIgnorer;
					if (ig == null) continue;
					Behaviour b = c as Behaviour;
					if (b != null && !b.isActiveAndEnabled) continue;
					if (ig.ignoreLayout) { ignore = true; break; }
				}
				if (!ignore) rectChildren.Add(child);
			}
		}

		public abstract void CalculateLayoutInputVertical();
		public abstract void SetLayoutHorizontal();
		public abstract void SetLayoutVertical();

		public virtual float minWidth { get { return GetTotalMinSize(0); } }
		public virtual float preferredWidth { get { return GetTotalPreferredSize(0); } }
		public virtual float flexibleWidth { get { return GetTotalFlexibleSize(0); } }
		public virtual float minHeight { get { return GetTotalMinSize(1); } }
		public virtual float preferredHeight { get { return GetTotalPreferredSize(1); } }
		public virtual float flexibleHeight { get { return GetTotalFlexibleSize(1); } }
		public virtual int layoutPriority { get { return 0; } }

		protected float GetTotalMinSize(int axis) { return m_TotalMinSize[axis]; }
		protected float GetTotalPreferredSize(int axis) { return m_TotalPreferredSize[axis]; }
		protected float GetTotalFlexibleSize(int axis) { return m_TotalFlexibleSize[axis]; }

		protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis)
		{
			m_TotalMinSize[axis] = totalMin;
			m_TotalPreferredSize[axis] = totalPreferred;
			m_TotalFlexibleSize[axis] = totalFlexible;
		}

		protected float PaddingOnAxis(int axis) { return axis == 0 ? padding.horizontal : padding.vertical; }

		// 0, 0.5 or 1: where the children sit on the axis when they leave room (from childAlignment).
		protected float GetAlignmentOnAxis(int axis)
		{
			int a = (int)m_ChildAlignment;
			return axis == 0 ? (a % 3) * 0.5f : (a / 3) * 0.5f;
		}

		// Where content of that size starts on the axis (from the left or the top), after padding and alignment.
		protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
		{
			float required = requiredSpaceWithoutPadding + PaddingOnAxis(axis);
			float available = rectTransform.rect.size[axis];
			float surplus = available - required;
			float start = axis == 0 ? padding.left : padding.top;
			return start + surplus * GetAlignmentOnAxis(axis);
		}

		// Places a child: its anchors go to the top left corner; pos is measured from the left (axis 0) or
		// down from the top (axis 1).
		protected void SetChildAlongAxis(RectTransform rect, int axis, float pos)
		{
			if (rect == null) return;
			SetChildAlongAxis(rect, axis, pos, rect.rect.size[axis], false);
		}

		protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
		{
			if (rect == null) return;
			SetChildAlongAxis(rect, axis, pos, size, true);
		}

		private static void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size, bool setSize)
		{
			Vector2 topLeft = new Vector2(0f, 1f);
			if (rect.anchorMin != topLeft || rect.anchorMax != topLeft) {
				// Keep the size while moving the anchors.
				Vector2 keep = rect.rect.size;
				rect.anchorMin = topLeft;
				rect.anchorMax = topLeft;
				rect.sizeDelta = keep;
			}
			if (setSize) {
				Vector2 sd = rect.sizeDelta;
				sd[axis] = size;
				rect.sizeDelta = sd;
			}
			Vector2 ap = rect.anchoredPosition;
			if (axis == 0) ap.x = pos + size * rect.pivot.x;
			else ap.y = -pos - size * (1f - rect.pivot.y);
			rect.anchoredPosition = ap;
		}

		protected void SetDirty()
		{
			if (!IsActive()) return;
			LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			SetDirty();
		}

		protected override void OnDisable()
		{
			LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
			base.OnDisable();
		}

		protected virtual void LateUpdate()
		{
			CanvasFrameUpdate.Run();
		}
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField] protected float m_Spacing;
		[SerializeField] protected bool m_ChildForceExpandWidth = true;
		[SerializeField] protected bool m_ChildForceExpandHeight = true;
		[SerializeField] protected bool m_ChildControlWidth = true;
		[SerializeField] protected bool m_ChildControlHeight = true;
		[SerializeField] protected bool m_ChildScaleWidth;
		[SerializeField] protected bool m_ChildScaleHeight;
		[SerializeField] protected bool m_ReverseArrangement;

		public float spacing { get { return m_Spacing; } set { m_Spacing = value; SetDirty(); } }
		public bool childForceExpandWidth { get { return m_ChildForceExpandWidth; } set { m_ChildForceExpandWidth = value; SetDirty(); } }
		public bool childForceExpandHeight { get { return m_ChildForceExpandHeight; } set { m_ChildForceExpandHeight = value; SetDirty(); } }
		public bool childControlWidth { get { return m_ChildControlWidth; } set { m_ChildControlWidth = value; SetDirty(); } }
		public bool childControlHeight { get { return m_ChildControlHeight; } set { m_ChildControlHeight = value; SetDirty(); } }
		public bool childScaleWidth { get { return m_ChildScaleWidth; } set { m_ChildScaleWidth = value; SetDirty(); } }
		public bool childScaleHeight { get { return m_ChildScaleHeight; } set { m_ChildScaleHeight = value; SetDirty(); } }
		public bool reverseArrangement { get { return m_ReverseArrangement; } set { m_ReverseArrangement = value; SetDirty(); } }

		private List<RectTransform> Ordered {
			get {
				List<RectTransform> list = new List<RectTransform>(rectChildren);
				if (m_ReverseArrangement) list.Reverse();
				return list;
			}
		}

		private void ChildSizes(RectTransform child, int axis, out float min, out float preferred, out float flexible)
		{
			bool control = axis == 0 ? m_ChildControlWidth : m_ChildControlHeight;
			bool expand = axis == 0 ? m_ChildForceExpandWidth : m_ChildForceExpandHeight;
			if (control) {
				min = LayoutUtility.GetMinSize(child, axis);
				preferred = LayoutUtility.GetPreferredSize(child, axis);
				flexible = LayoutUtility.GetFlexibleSize(child, axis);
			} else {
				min = child.rect.size[axis];
				preferred = min;
				flexible = 0f;
			}
			bool useScale = axis == 0 ? m_ChildScaleWidth : m_ChildScaleHeight;
			if (useScale) {
				float s = child.localScale[axis];
				min *= s;
				preferred *= s;
				flexible *= s;
			}
			if (expand) flexible = Math.Max(flexible, 1f);
		}

		// Totals for one axis: along the stacking axis the children add up (with spacing), across it the
		// largest child counts.
		protected void CalcAlongAxis(int axis, bool isVertical)
		{
			float pad = PaddingOnAxis(axis);
			bool stacking = (axis == 1) == isVertical;
			float totalMin = 0f, totalPreferred = 0f, totalFlexible = 0f;
			List<RectTransform> children = rectChildren;
			for (int i = 0; i < children.Count; i++) {
				float min, preferred, flexible;
				ChildSizes(children[i], axis, out min, out preferred, out flexible);
				if (stacking) {
					totalMin += min;
					totalPreferred += preferred;
					totalFlexible += flexible;
				} else {
					totalMin = Math.Max(totalMin, min);
					totalPreferred = Math.Max(totalPreferred, preferred);
					totalFlexible = Math.Max(totalFlexible, flexible);
				}
			}
			if (stacking && children.Count > 1) {
				totalMin += m_Spacing * (children.Count - 1);
				totalPreferred += m_Spacing * (children.Count - 1);
			}
			totalMin += pad;
			totalPreferred = Math.Max(totalMin, totalPreferred + pad);
			SetLayoutInputForAxis(totalMin, totalPreferred, totalFlexible, axis);
		}

		// Sizes and places the children on one axis. Along the stacking axis the space goes first to the
		// minimum sizes, then towards the preferred sizes, and what is left to the flexible children (or,
		// with none, the row is aligned by childAlignment). Across it each child fills the inner size
		// between its minimum and (unless flexible) preferred size, aligned by childAlignment.
		protected void SetChildrenAlongAxis(int axis, bool isVertical)
		{
			float size = rectTransform.rect.size[axis];
			bool control = axis == 0 ? m_ChildControlWidth : m_ChildControlHeight;
			bool useScale = axis == 0 ? m_ChildScaleWidth : m_ChildScaleHeight;
			float alignment = GetAlignmentOnAxis(axis);
			bool stacking = (axis == 1) == isVertical;
			List<RectTransform> children = Ordered;

			if (!stacking) {
				float inner = size - PaddingOnAxis(axis);
				foreach (RectTransform child in children) {
					float min, preferred, flexible;
					ChildSizes(child, axis, out min, out preferred, out flexible);
					float scale = useScale ? child.localScale[axis] : 1f;
					float space = Mathf.Clamp(inner, min, flexible > 0f ? size : preferred);
					float start = GetStartOffset(axis, space);
					if (control) {
						SetChildAlongAxis(child, axis, start, space / (scale == 0f ? 1f : scale));
					} else {
						float own = child.rect.size[axis] * scale;
						SetChildAlongAxis(child, axis, start + (space - own) * alignment);
					}
				}
				return;
			}

			float pos = axis == 0 ? padding.left : padding.top;
			float totalMin = GetTotalMinSize(axis), totalPreferred = GetTotalPreferredSize(axis), totalFlexible = GetTotalFlexibleSize(axis);
			float flexibleShare = 0f;
			float surplus = size - totalPreferred;
			if (surplus > 0f) {
				if (totalFlexible <= 0f) pos = GetStartOffset(axis, totalPreferred - PaddingOnAxis(axis));
				else flexibleShare = surplus / totalFlexible;
			}
			float towardsPreferred = 0f;
			if (totalMin != totalPreferred) towardsPreferred = Mathf.Clamp01((size - totalMin) / (totalPreferred - totalMin));

			foreach (RectTransform child in children) {
				float min, preferred, flexible;
				ChildSizes(child, axis, out min, out preferred, out flexible);
				float scale = useScale ? child.localScale[axis] : 1f;
				float childSize = min + (preferred - min) * towardsPreferred + flexible * flexibleShare;
				if (control) {
					SetChildAlongAxis(child, axis, pos, childSize / (scale == 0f ? 1f : scale));
				} else {
					float own = child.rect.size[axis] * scale;
					SetChildAlongAxis(child, axis, pos + (childSize - own) * alignment);
				}
				pos += childSize + m_Spacing;
			}
		}
	}

	[AddComponentMenu("Layout/Horizontal Layout Group", 150)]
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		public override void CalculateLayoutInputHorizontal()
		{
			base.CalculateLayoutInputHorizontal();
			CalcAlongAxis(0, false);
		}

		public override void CalculateLayoutInputVertical() { CalcAlongAxis(1, false); }
		public override void SetLayoutHorizontal() { SetChildrenAlongAxis(0, false); }
		public override void SetLayoutVertical() { SetChildrenAlongAxis(1, false); }
	}

	[AddComponentMenu("Layout/Vertical Layout Group", 151)]
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		public override void CalculateLayoutInputHorizontal()
		{
			base.CalculateLayoutInputHorizontal();
			CalcAlongAxis(0, true);
		}

		public override void CalculateLayoutInputVertical() { CalcAlongAxis(1, true); }
		public override void SetLayoutHorizontal() { SetChildrenAlongAxis(0, true); }
		public override void SetLayoutVertical() { SetChildrenAlongAxis(1, true); }
	}

	// Children in cells of cellSize, filled row by row (or column by column) from the start corner.
	[AddComponentMenu("Layout/Grid Layout Group", 152)]
	public class GridLayoutGroup : LayoutGroup
	{
		public enum Corner { UpperLeft = 0, UpperRight = 1, LowerLeft = 2, LowerRight = 3 }
		public enum Axis { Horizontal = 0, Vertical = 1 }
		public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }

		[SerializeField] protected Corner m_StartCorner = Corner.UpperLeft;
		[SerializeField] protected Axis m_StartAxis = Axis.Horizontal;
		[SerializeField] protected Vector2 m_CellSize = new Vector2(100f, 100f);
		[SerializeField] protected Vector2 m_Spacing = Vector2.zero;
		[SerializeField] protected Constraint m_Constraint = Constraint.Flexible;
		[SerializeField] protected int m_ConstraintCount = 2;

		public Corner startCorner { get { return m_StartCorner; } set { m_StartCorner = value; SetDirty(); } }
		public Axis startAxis { get { return m_StartAxis; } set { m_StartAxis = value; SetDirty(); } }
		public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; SetDirty(); } }
		public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; SetDirty(); } }
		public Constraint constraint { get { return m_Constraint; } set { m_Constraint = value; SetDirty(); } }
		public int constraintCount { get { return m_ConstraintCount; } set { m_ConstraintCount = Math.Max(1, value); SetDirty(); } }

		public override void CalculateLayoutInputHorizontal()
		{
			base.CalculateLayoutInputHorizontal();
			int n = rectChildren.Count;
			int minColumns, preferredColumns;
			if (m_Constraint == Constraint.FixedColumnCount) {
				minColumns = preferredColumns = m_ConstraintCount;
			} else if (m_Constraint == Constraint.FixedRowCount) {
				minColumns = preferredColumns = (int)Math.Ceiling(n / (float)m_ConstraintCount - 0.001f);
			} else {
				minColumns = 1;
				preferredColumns = (int)Math.Ceiling(Math.Sqrt(n));
			}
			SetLayoutInputForAxis(
				padding.horizontal + (m_CellSize.x + m_Spacing.x) * minColumns - m_Spacing.x,
				padding.horizontal + (m_CellSize.x + m_Spacing.x) * preferredColumns - m_Spacing.x,
				-1f, 0);
		}

		public override void CalculateLayoutInputVertical()
		{
			int n = rectChildren.Count;
			int rows;
			if (m_Constraint == Constraint.FixedColumnCount) {
				rows = (int)Math.Ceiling(n / (float)m_ConstraintCount - 0.001f);
			} else if (m_Constraint == Constraint.FixedRowCount) {
				rows = m_ConstraintCount;
			} else {
				float width = rectTransform.rect.size.x;
				int columns = Math.Max(1, (int)Math.Floor((width - padding.horizontal + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x)));
				rows = (int)Math.Ceiling(n / (float)columns);
			}
			float minSpace = padding.vertical + (m_CellSize.y + m_Spacing.y) * rows - m_Spacing.y;
			SetLayoutInputForAxis(minSpace, minSpace, -1f, 1);
		}

		public override void SetLayoutHorizontal() { SetCells(0); }
		public override void SetLayoutVertical() { SetCells(1); }

		private void SetCells(int axis)
		{
			List<RectTransform> children = rectChildren;
			int n = children.Count;
			if (n == 0) return;
			Vector2 size = rectTransform.rect.size;

			int cellsX, cellsY;
			if (m_Constraint == Constraint.FixedColumnCount) {
				cellsX = m_ConstraintCount;
				cellsY = (int)Math.Ceiling(n / (float)cellsX - 0.001f);
			} else if (m_Constraint == Constraint.FixedRowCount) {
				cellsY = m_ConstraintCount;
				cellsX = (int)Math.Ceiling(n / (float)cellsY - 0.001f);
			} else {
				cellsX = m_CellSize.x + m_Spacing.x <= 0f ? int.MaxValue
					: Math.Max(1, (int)Math.Floor((size.x - padding.horizontal + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x)));
				cellsY = m_CellSize.y + m_Spacing.y <= 0f ? int.MaxValue
					: Math.Max(1, (int)Math.Floor((size.y - padding.vertical + m_Spacing.y + 0.001f) / (m_CellSize.y + m_Spacing.y)));
			}

			int cornerX = (int)m_StartCorner % 2;
			int cornerY = (int)m_StartCorner / 2;

			int perLine, actualX, actualY;
			if (m_StartAxis == Axis.Horizontal) {
				perLine = cellsX;
				actualX = Mathf.Clamp(cellsX, 1, n);
				actualY = Mathf.Clamp(cellsY, 1, (int)Math.Ceiling(n / (float)perLine));
			} else {
				perLine = cellsY;
				actualY = Mathf.Clamp(cellsY, 1, n);
				actualX = Mathf.Clamp(cellsX, 1, (int)Math.Ceiling(n / (float)perLine));
			}

			Vector2 required = new Vector2(
				actualX * m_CellSize.x + (actualX - 1) * m_Spacing.x,
				actualY * m_CellSize.y + (actualY - 1) * m_Spacing.y);
			Vector2 start = new Vector2(GetStartOffset(0, required.x), GetStartOffset(1, required.y));

			for (int i = 0; i < n; i++) {
				int posX, posY;
				if (m_StartAxis == Axis.Horizontal) {
					posX = i % perLine;
					posY = i / perLine;
				} else {
					posX = i / perLine;
					posY = i % perLine;
				}
				if (cornerX == 1) posX = actualX - 1 - posX;
				if (cornerY == 1) posY = actualY - 1 - posY;
				if (axis == 0) SetChildAlongAxis(children[i], 0, start.x + (m_CellSize.x + m_Spacing.x) * posX, m_CellSize.x);
				else SetChildAlongAxis(children[i], 1, start.y + (m_CellSize.y + m_Spacing.y) * posY, m_CellSize.y);
			}
		}
	}

	// Overrides the sizes a layout group reads for this object (values below 0 mean "not set").
	[RequireComponent(typeof(RectTransform))]
	public class LayoutElement : UIBehaviour, ILayoutElement, ILayoutIgnorer
	{
		[SerializeField] private bool m_IgnoreLayout;
		[SerializeField] private float m_MinWidth = -1f;
		[SerializeField] private float m_MinHeight = -1f;
		[SerializeField] private float m_PreferredWidth = -1f;
		[SerializeField] private float m_PreferredHeight = -1f;
		[SerializeField] private float m_FlexibleWidth = -1f;
		[SerializeField] private float m_FlexibleHeight = -1f;
		[SerializeField] private int m_LayoutPriority = 1;

		public virtual bool ignoreLayout { get { return m_IgnoreLayout; } set { m_IgnoreLayout = value; SetDirty(); } }
		public virtual float minWidth { get { return m_MinWidth; } set { m_MinWidth = value; SetDirty(); } }
		public virtual float minHeight { get { return m_MinHeight; } set { m_MinHeight = value; SetDirty(); } }
		public virtual float preferredWidth { get { return m_PreferredWidth; } set { m_PreferredWidth = value; SetDirty(); } }
		public virtual float preferredHeight { get { return m_PreferredHeight; } set { m_PreferredHeight = value; SetDirty(); } }
		public virtual float flexibleWidth { get { return m_FlexibleWidth; } set { m_FlexibleWidth = value; SetDirty(); } }
		public virtual float flexibleHeight { get { return m_FlexibleHeight; } set { m_FlexibleHeight = value; SetDirty(); } }
		public virtual int layoutPriority { get { return m_LayoutPriority; } set { m_LayoutPriority = value; SetDirty(); } }

		public virtual void CalculateLayoutInputHorizontal() { }
		public virtual void CalculateLayoutInputVertical() { }

		protected void SetDirty() { LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform); }
	}

	// Sizes its own RectTransform to the minimum or preferred size of its layout (e.g. its layout group or Text).
	[RequireComponent(typeof(RectTransform))]
	[ExecuteAlways]
	public class ContentSizeFitter : UIBehaviour, ILayoutSelfController
	{
		public enum FitMode
		{
			Unconstrained = 0,
			MinSize = 1,
			PreferredSize = 2
		}

		[SerializeField] protected FitMode m_HorizontalFit = FitMode.Unconstrained;
		[SerializeField] protected FitMode m_VerticalFit = FitMode.Unconstrained;

		public FitMode horizontalFit { get { return m_HorizontalFit; } set { m_HorizontalFit = value; SetDirty(); } }
		public FitMode verticalFit { get { return m_VerticalFit; } set { m_VerticalFit = value; SetDirty(); } }

		private RectTransform rectTransform { get { return transform as RectTransform; } }

		public virtual void SetLayoutHorizontal() { Fit(0); }
		public virtual void SetLayoutVertical() { Fit(1); }

		private void Fit(int axis)
		{
			FitMode mode = axis == 0 ? m_HorizontalFit : m_VerticalFit;
			if (mode == FitMode.Unconstrained) return;
			RectTransform rt = rectTransform;
			if (rt == null) return;
			float size = mode == FitMode.MinSize ? LayoutUtility.GetMinSize(rt, axis) : LayoutUtility.GetPreferredSize(rt, axis);
			rt.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, size);
		}

		protected void SetDirty()
		{
			if (!IsActive()) return;
			LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			SetDirty();
		}

		protected override void OnDisable()
		{
			LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
			base.OnDisable();
		}

		protected virtual void LateUpdate()
		{
			CanvasFrameUpdate.Run();
		}
	}

	// Keeps its RectTransform at an aspect ratio.
	[RequireComponent(typeof(RectTransform))]
	[ExecuteAlways]
	[DisallowMultipleComponent]
	public class AspectRatioFitter : UIBehaviour, ILayoutSelfController
	{
		public enum AspectMode
		{
			None = 0,
			WidthControlsHeight = 1,
			HeightControlsWidth = 2,
			FitInParent = 3,
			EnvelopeParent = 4
		}

		[SerializeField] private AspectMode m_AspectMode = AspectMode.None;
		[SerializeField] private float m_AspectRatio = 1f;

		public AspectMode aspectMode { get { return m_AspectMode; } set { m_AspectMode = value; } }
		public float aspectRatio { get { return m_AspectRatio; } set { m_AspectRatio = value; } }

		public virtual void SetLayoutHorizontal() { }

		public virtual void SetLayoutVertical()
		{
			RectTransform rt = transform as RectTransform;
			if (rt == null || m_AspectRatio <= 0f) return;
			switch (m_AspectMode) {
				case AspectMode.WidthControlsHeight:
					rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, rt.rect.width / m_AspectRatio);
					break;
				case AspectMode.HeightControlsWidth:
					rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, rt.rect.height * m_AspectRatio);
					break;
				case AspectMode.FitInParent:
				case AspectMode.EnvelopeParent: {
					RectTransform parent = rt.parent as RectTransform;
					if (parent == null) break;
					Vector2 ps = parent.rect.size;
					float w = ps.x, h = ps.x / m_AspectRatio;
					bool tooTall = h > ps.y;
					if ((m_AspectMode == AspectMode.FitInParent) == tooTall) {
						h = ps.y;
						w = ps.y * m_AspectRatio;
					}
					rt.anchorMin = Vector2.zero;
					rt.anchorMax = Vector2.one;
					rt.anchoredPosition = Vector2.zero;
					rt.sizeDelta = new Vector2(w - ps.x, h - ps.y);
					break;
				}
			}
		}

		protected virtual void LateUpdate()
		{
			CanvasFrameUpdate.Run();
		}
	}
}
