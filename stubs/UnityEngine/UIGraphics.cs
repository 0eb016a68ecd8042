// Stand-in for the Unity engine: UnityEngine.UI graphics (Graphic, Text, Image, RawImage, Mask, effects, CanvasScaler,
// GraphicRaycaster) and RectTransformUtility. Values only: nothing is drawn.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	// Screen points and rectangles: with no camera (overlay canvases) world units are screen pixels.
	public static class RectTransformUtility
	{
		public static Ray ScreenPointToRay(Camera cam, Vector2 screenPos)
		{
			if (cam != null) return cam.ScreenPointToRay(screenPos);
			return new Ray(new Vector3(screenPos.x, screenPos.y, -100f), Vector3.forward);
		}

		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			if (cam == null) return new Vector2(worldPoint.x, worldPoint.y);
			return cam.WorldToScreenPoint(worldPoint);
		}

		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = Vector3.zero;
			if (rect == null) return false;
			Ray ray = ScreenPointToRay(cam, screenPoint);
			Vector3 normal = rect.rotation * Vector3.back;
			float denom = Vector3.Dot(ray.direction, normal);
			if (Math.Abs(denom) < 1e-8f) return false;
			float t = Vector3.Dot(rect.position - ray.origin, normal) / denom;
			if (cam != null && t < 0f) return false;
			worldPoint = ray.GetPoint(t);
			return true;
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Vector2.zero;
			Vector3 world;
			if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out world)) return false;
			localPoint = rect.InverseTransformPoint(world);
			return true;
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
		{
			return RectangleContainsScreenPoint(rect, screenPoint, null);
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Vector2 local;
			if (!ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local)) return false;
			Rect r = rect.rect;
			return local.x >= r.xMin && local.x <= r.xMax && local.y >= r.yMin && local.y <= r.yMax;
		}

		public static Vector2 PixelAdjustPoint(Vector2 point, Transform elementTransform, Canvas canvas) { return point; }
		public static Rect PixelAdjustRect(RectTransform rectTransform, Canvas canvas) { return rectTransform.rect; }

		public static Bounds CalculateRelativeRectTransformBounds(Transform root, Transform child)
		{
			RectTransform[] rects = child.GetComponentsInChildren<RectTransform>(false);
			if (rects.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
			Vector3 vMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			Vector3 vMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);
			Vector3[] corners = new Vector3[4];
			foreach (RectTransform r in rects) {
				r.GetWorldCorners(corners);
				for (int i = 0; i < 4; i++) {
					Vector3 p = root.InverseTransformPoint(corners[i]);
					vMin = Vector3.Min(p, vMin);
					vMax = Vector3.Max(p, vMax);
				}
			}
			Bounds b = new Bounds(vMin, Vector3.zero);
			b.Encapsulate(vMax);
			return b;
		}

		public static Bounds CalculateRelativeRectTransformBounds(Transform trans)
		{
			return CalculateRelativeRectTransformBounds(trans, trans);
		}
	}
}

namespace UnityEngine.UI
{
	public enum CanvasUpdate
	{
		Prelayout = 0,
		Layout = 1,
		PostLayout = 2,
		PreRender = 3,
		LatePreRender = 4,
		MaxUpdateValue = 5
	}

	public interface ICanvasElement
	{
		void Rebuild(CanvasUpdate executing);
		Transform transform { get; }
		void LayoutComplete();
		void GraphicUpdateComplete();
		bool IsDestroyed();
	}

	public interface IMaskable
	{
		void RecalculateMasking();
	}

	// Base of every UI graphic. The colour (alpha in color.a) is the component's own value; CrossFadeAlpha and
	// CrossFadeColor fade the CanvasRenderer's multiplier instead, as in Unity.
	[RequireComponent(typeof(RectTransform))]
	[RequireComponent(typeof(CanvasRenderer))]
	[DisallowMultipleComponent]
	public abstract class Graphic : UIBehaviour, ICanvasElement
	{
		private static Material s_DefaultUI;
		private static readonly HashSet<Graphic> s_Dirty = new HashSet<Graphic>();

		static Graphic()
		{
			Host.onReset += () => s_Dirty.Clear();
		}

		[SerializeField] protected Material m_Material;
		[SerializeField] private Color m_Color = Color.white;
		[SerializeField] private bool m_RaycastTarget = true;

		[NonSerialized] private bool m_VertsDirty = true;
		[NonSerialized] private bool m_MaterialDirty = true;

		public static Material defaultGraphicMaterial {
			get {
				if (s_DefaultUI == null) {
					s_DefaultUI = new Material(Shader.Find("UI/Default"));
					s_DefaultUI.name = "Default UI Material";
				}
				return s_DefaultUI;
			}
		}

		public virtual Color color {
			get { return m_Color; }
			set {
				if (m_Color == value && m_Color.Equals(value)) return;
				m_Color = value;
				SetVerticesDirty();
			}
		}

		public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }

		public RectTransform rectTransform {
			get {
				RectTransform rt = transform as RectTransform;
				return rt != null ? rt : GetComponent<RectTransform>();
			}
		}

		// The nearest enabled Canvas on this object or a parent.
		public Canvas canvas {
			get {
				Transform t = transform;
				while (t != null) {
					Canvas c = t.GetComponent<Canvas>();
					if (c != null && c.isActiveAndEnabled) return c;
					t = t.parent;
				}
				return null;
			}
		}

		public CanvasRenderer canvasRenderer {
			get {
				CanvasRenderer cr = GetComponent<CanvasRenderer>();
				if (cr == null) cr = gameObject.AddComponent<CanvasRenderer>();
				return cr;
			}
		}

		public int depth {
			get {
				int d = 0;
				Transform t = transform;
				while (t != null && t.parent != null) {
					d += t.GetSiblingIndex() + 1;
					t = t.parent;
				}
				return d;
			}
		}

		public virtual Material defaultMaterial { get { return defaultGraphicMaterial; } }

		public virtual Material material {
			get { return m_Material != null ? m_Material : defaultMaterial; }
			set {
				if (m_Material == value) return;
				m_Material = value;
				SetMaterialDirty();
			}
		}

		public virtual Material materialForRendering { get { return material; } }

		public virtual Texture mainTexture {
			get {
				Texture t = m_Material != null ? m_Material.mainTexture : null;
				return t != null ? t : Texture2D.whiteTexture;
			}
		}

		public virtual void SetAllDirty()
		{
			SetLayoutDirty();
			SetVerticesDirty();
			SetMaterialDirty();
		}

		public virtual void SetLayoutDirty()
		{
			LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
		}

		public virtual void SetVerticesDirty()
		{
			m_VertsDirty = true;
			s_Dirty.Add(this);
		}

		public virtual void SetMaterialDirty()
		{
			m_MaterialDirty = true;
			s_Dirty.Add(this);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			SetAllDirty();
		}

		protected override void OnDisable()
		{
			s_Dirty.Remove(this);
			LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
			base.OnDisable();
		}

		protected override void OnDestroy()
		{
			s_Dirty.Remove(this);
			base.OnDestroy();
		}

		protected override void OnRectTransformDimensionsChange()
		{
			if (IsActive()) SetVerticesDirty();
		}

		// Hands the material and texture to the CanvasRenderer (what Unity does before drawing).
		protected virtual void UpdateMaterial()
		{
			if (!IsActive()) return;
			canvasRenderer.SetMaterial(materialForRendering, mainTexture);
		}

		protected virtual void UpdateGeometry() { }

		public virtual void Rebuild(CanvasUpdate update)
		{
			if (update != CanvasUpdate.PreRender) return;
			if (m_VertsDirty) {
				UpdateGeometry();
				m_VertsDirty = false;
			}
			if (m_MaterialDirty) {
				UpdateMaterial();
				m_MaterialDirty = false;
			}
		}

		public virtual void LayoutComplete() { }
		public virtual void GraphicUpdateComplete() { }

		// Brings the dirty graphics up to date (part of Canvas.ForceUpdateCanvases).
		internal static void RebuildDirtyGraphics()
		{
			if (s_Dirty.Count == 0) return;
			Graphic[] dirty = new Graphic[s_Dirty.Count];
			s_Dirty.CopyTo(dirty);
			s_Dirty.Clear();
			foreach (Graphic g in dirty) {
				if (g == null || !g.IsActive()) continue;
				g.Rebuild(CanvasUpdate.PreRender);
			}
		}

		public virtual void SetNativeSize() { }

		public virtual bool Raycast(Vector2 sp, Camera eventCamera)
		{
			if (!isActiveAndEnabled) return false;
			Transform t = transform;
			while (t != null) {
				foreach (CanvasGroup g in t.GetComponents<CanvasGroup>()) {
					if (g.enabled && !g.blocksRaycasts) return false;
					if (g.enabled && g.ignoreParentGroups) return true;
				}
				t = t.parent;
			}
			return true;
		}

		public Vector2 PixelAdjustPoint(Vector2 point) { return point; }
		public Rect GetPixelAdjustedRect() { return rectTransform.rect; }

		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
		{
			CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true);
		}

		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
		{
			if (!useRGB && !useAlpha) return;
			canvasRenderer.FadeTo(targetColor, duration, ignoreTimeScale, useAlpha, useRGB);
		}

		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			CrossFadeColor(new Color(1f, 1f, 1f, alpha), duration, ignoreTimeScale, true, false);
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	}

	public abstract class MaskableGraphic : Graphic, IMaskable
	{
		[SerializeField] private bool m_Maskable = true;

		public bool maskable { get { return m_Maskable; } set { m_Maskable = value; } }

		public virtual void RecalculateMasking() { }
		public virtual void RecalculateClipping() { }
	}

	public enum HorizontalWrapMode
	{
		Wrap = 0,
		Overflow = 1
	}

	public enum VerticalWrapMode
	{
		Truncate = 0,
		Overflow = 1
	}

	// Text: string and font settings. The preferred size (for layouts) is an estimate from the characters and the font size.
	public class Text : MaskableGraphic, ILayoutElement
	{
		[TextArea(3, 10)] [SerializeField] protected string m_Text = string.Empty;
		[SerializeField] private Font m_Font;
		[SerializeField] private int m_FontSize = 14;
		[SerializeField] private FontStyle m_FontStyle = FontStyle.Normal;
		[SerializeField] private bool m_BestFit;
		[SerializeField] private int m_MinSize = 10;
		[SerializeField] private int m_MaxSize = 40;
		[SerializeField] private TextAnchor m_Alignment = TextAnchor.UpperLeft;
		[SerializeField] private bool m_AlignByGeometry;
		[SerializeField] private bool m_RichText = true;
		[SerializeField] private HorizontalWrapMode m_HorizontalOverflow = HorizontalWrapMode.Wrap;
		[SerializeField] private VerticalWrapMode m_VerticalOverflow = VerticalWrapMode.Truncate;
		[SerializeField] private float m_LineSpacing = 1f;

		public virtual string text {
			get { return m_Text; }
			set {
				string v = value ?? string.Empty;
				if (m_Text == v) return;
				m_Text = v;
				SetVerticesDirty();
				SetLayoutDirty();
			}
		}

		public Font font { get { return m_Font; } set { m_Font = value; SetAllDirty(); } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; SetVerticesDirty(); SetLayoutDirty(); } }
		public FontStyle fontStyle { get { return m_FontStyle; } set { m_FontStyle = value; SetVerticesDirty(); } }
		public bool resizeTextForBestFit { get { return m_BestFit; } set { m_BestFit = value; } }
		public int resizeTextMinSize { get { return m_MinSize; } set { m_MinSize = value; } }
		public int resizeTextMaxSize { get { return m_MaxSize; } set { m_MaxSize = value; } }
		public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; SetVerticesDirty(); } }
		public bool alignByGeometry { get { return m_AlignByGeometry; } set { m_AlignByGeometry = value; } }
		public bool supportRichText { get { return m_RichText; } set { m_RichText = value; SetVerticesDirty(); } }
		public HorizontalWrapMode horizontalOverflow { get { return m_HorizontalOverflow; } set { m_HorizontalOverflow = value; } }
		public VerticalWrapMode verticalOverflow { get { return m_VerticalOverflow; } set { m_VerticalOverflow = value; } }
		public float lineSpacing { get { return m_LineSpacing; } set { m_LineSpacing = value; SetVerticesDirty(); } }
		public float pixelsPerUnit {
			get { Canvas c = canvas; return c != null ? c.scaleFactor : 1f; }
		}

		public override Texture mainTexture { get { return base.mainTexture; } }

		private string PlainText {
			get {
				if (!m_RichText || m_Text.IndexOf('<') < 0) return m_Text;
				StringBuilder sb = new StringBuilder();
				bool inTag = false;
				foreach (char ch in m_Text) {
					if (ch == '<') inTag = true;
					else if (ch == '>' && inTag) inTag = false;
					else if (!inTag) sb.Append(ch);
				}
				return sb.ToString();
			}
		}

		// About half an em per character, 1.15 of the size per line.
		public virtual float preferredWidth {
			get {
				float widest = 0f;
				foreach (string line in PlainText.Split('\n')) widest = Math.Max(widest, line.Length * m_FontSize * 0.55f);
				return widest;
			}
		}

		public virtual float preferredHeight {
			get {
				string t = PlainText;
				int lines = t.Length == 0 ? 1 : t.Split('\n').Length;
				return lines * m_FontSize * 1.15f * m_LineSpacing;
			}
		}

		public virtual float minWidth { get { return 0f; } }
		public virtual float flexibleWidth { get { return -1f; } }
		public virtual float minHeight { get { return 0f; } }
		public virtual float flexibleHeight { get { return -1f; } }
		public virtual int layoutPriority { get { return 0; } }
		public virtual void CalculateLayoutInputHorizontal() { }
		public virtual void CalculateLayoutInputVertical() { }

		public override string ToString() { return name + " (UnityEngine.UI.Text) \"" + m_Text + "\""; }
	}

	// Image: sprite and fill settings (fillAmount is kept in 0..1).
	public class Image : MaskableGraphic, ILayoutElement
	{
		public enum Type
		{
			Simple = 0,
			Sliced = 1,
			Tiled = 2,
			Filled = 3
		}

		public enum FillMethod
		{
			Horizontal = 0,
			Vertical = 1,
			Radial90 = 2,
			Radial180 = 3,
			Radial360 = 4
		}

		public enum OriginHorizontal { Left = 0, Right = 1 }
		public enum OriginVertical { Bottom = 0, Top = 1 }
		public enum Origin90 { BottomLeft = 0, TopLeft = 1, TopRight = 2, BottomRight = 3 }
		public enum Origin180 { Bottom = 0, Left = 1, Top = 2, Right = 3 }
		public enum Origin360 { Bottom = 0, Right = 1, Top = 2, Left = 3 }

		[SerializeField] private Sprite m_Sprite;
		[NonSerialized] private Sprite m_OverrideSprite;
		[SerializeField] private Type m_Type = Type.Simple;
		[SerializeField] private bool m_PreserveAspect;
		[SerializeField] private bool m_FillCenter = true;
		[SerializeField] private FillMethod m_FillMethod = FillMethod.Radial360;
		[Range(0f, 1f)] [SerializeField] private float m_FillAmount = 1f;
		[SerializeField] private bool m_FillClockwise = true;
		[SerializeField] private int m_FillOrigin;
		[SerializeField] private bool m_UseSpriteMesh;
		[SerializeField] private float m_PixelsPerUnitMultiplier = 1f;
		private float m_AlphaHitTestMinimumThreshold;

		public Sprite sprite {
			get { return m_Sprite; }
			set {
				if (ReferenceEquals(m_Sprite, value)) return;
				m_Sprite = value;
				SetAllDirty();
			}
		}

		// The sprite shown: the override when one is set, else sprite.
		public Sprite overrideSprite {
			get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
			set {
				if (ReferenceEquals(m_OverrideSprite, value)) return;
				m_OverrideSprite = value;
				SetAllDirty();
			}
		}

		public Sprite activeSprite { get { return overrideSprite; } }

		public Type type { get { return m_Type; } set { if (m_Type != value) { m_Type = value; SetVerticesDirty(); } } }
		public bool preserveAspect { get { return m_PreserveAspect; } set { m_PreserveAspect = value; SetVerticesDirty(); } }
		public bool fillCenter { get { return m_FillCenter; } set { m_FillCenter = value; SetVerticesDirty(); } }
		public FillMethod fillMethod { get { return m_FillMethod; } set { if (m_FillMethod != value) { m_FillMethod = value; m_FillOrigin = 0; SetVerticesDirty(); } } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); SetVerticesDirty(); } }
		public bool fillClockwise { get { return m_FillClockwise; } set { m_FillClockwise = value; SetVerticesDirty(); } }
		public int fillOrigin { get { return m_FillOrigin; } set { m_FillOrigin = value; SetVerticesDirty(); } }
		public bool useSpriteMesh { get { return m_UseSpriteMesh; } set { m_UseSpriteMesh = value; } }
		public float pixelsPerUnitMultiplier { get { return m_PixelsPerUnitMultiplier; } set { m_PixelsPerUnitMultiplier = Math.Max(0.01f, value); } }
		public float alphaHitTestMinimumThreshold { get { return m_AlphaHitTestMinimumThreshold; } set { m_AlphaHitTestMinimumThreshold = value; } }
		[Obsolete("eventAlphaThreshold has been deprecated. Use eventMinimumAlphaThreshold instead (UnityUpgradable) -> alphaHitTestMinimumThreshold")]
		public float eventAlphaThreshold { get { return 1f - m_AlphaHitTestMinimumThreshold; } set { m_AlphaHitTestMinimumThreshold = 1f - value; } }

		public bool hasBorder { get { Sprite s = overrideSprite; return s != null && s.border.sqrMagnitude > 0f; } }

		// Sprite pixels per canvas unit (Unity: sprite pixelsPerUnit over the canvas reference pixels per unit).
		public float pixelsPerUnit {
			get {
				float spritePpu = 100f;
				Sprite s = overrideSprite;
				if (s != null) spritePpu = s.pixelsPerUnit;
				float refPpu = 100f;
				Canvas c = canvas;
				if (c != null) refPpu = c.referencePixelsPerUnit;
				return spritePpu / refPpu;
			}
		}

		public override Texture mainTexture {
			get {
				Sprite s = overrideSprite;
				if (s != null && s.texture != null) return s.texture;
				return base.mainTexture;
			}
		}

		public override void SetNativeSize()
		{
			Sprite s = overrideSprite;
			if (s == null) return;
			float ppu = pixelsPerUnit;
			RectTransform rt = rectTransform;
			rt.anchorMax = rt.anchorMin;
			rt.sizeDelta = new Vector2(s.rect.width / ppu, s.rect.height / ppu);
			SetAllDirty();
		}

		public virtual float minWidth { get { return 0f; } }
		public virtual float preferredWidth { get { Sprite s = overrideSprite; return s == null ? 0f : s.rect.width / pixelsPerUnit; } }
		public virtual float flexibleWidth { get { return -1f; } }
		public virtual float minHeight { get { return 0f; } }
		public virtual float preferredHeight { get { Sprite s = overrideSprite; return s == null ? 0f : s.rect.height / pixelsPerUnit; } }
		public virtual float flexibleHeight { get { return -1f; } }
		public virtual int layoutPriority { get { return 0; } }
		public virtual void CalculateLayoutInputHorizontal() { }
		public virtual void CalculateLayoutInputVertical() { }
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] private Texture m_Texture;
		[SerializeField] private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

		public Texture texture {
			get { return m_Texture; }
			set {
				if (ReferenceEquals(m_Texture, value)) return;
				m_Texture = value;
				SetVerticesDirty();
				SetMaterialDirty();
			}
		}

		public Rect uvRect { get { return m_UVRect; } set { m_UVRect = value; SetVerticesDirty(); } }

		public override Texture mainTexture {
			get {
				if (m_Texture != null) return m_Texture;
				return base.mainTexture;
			}
		}

		public override void SetNativeSize()
		{
			Texture tex = mainTexture;
			if (tex == null) return;
			RectTransform rt = rectTransform;
			rt.anchorMax = rt.anchorMin;
			rt.sizeDelta = new Vector2(tex.width * m_UVRect.width, tex.height * m_UVRect.height);
		}
	}

	[RequireComponent(typeof(RectTransform))]
	[DisallowMultipleComponent]
	public class Mask : UIBehaviour
	{
		[SerializeField] private bool m_ShowMaskGraphic = true;

		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public bool showMaskGraphic { get { return m_ShowMaskGraphic; } set { m_ShowMaskGraphic = value; } }
		public Graphic graphic { get { return GetComponent<Graphic>(); } }

		public virtual bool MaskEnabled() { return IsActive() && graphic != null; }

		public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
		{
			if (!isActiveAndEnabled) return true;
			return RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
		}

		public virtual Material GetModifiedMaterial(Material baseMaterial) { return baseMaterial; }
	}

	[RequireComponent(typeof(RectTransform))]
	[DisallowMultipleComponent]
	public class RectMask2D : UIBehaviour
	{
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public Rect canvasRect { get { return rectTransform.rect; } }

		public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
		{
			if (!isActiveAndEnabled) return true;
			return RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public abstract class BaseMeshEffect : UIBehaviour
	{
		public Graphic graphic { get { return GetComponent<Graphic>(); } }

		protected override void OnEnable()
		{
			base.OnEnable();
			Graphic g = graphic;
			if (g != null) g.SetVerticesDirty();
		}

		protected override void OnDisable()
		{
			Graphic g = graphic;
			if (g != null) g.SetVerticesDirty();
			base.OnDisable();
		}
	}

	public class Shadow : BaseMeshEffect
	{
		[SerializeField] private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
		[SerializeField] private Vector2 m_EffectDistance = new Vector2(1f, -1f);
		[SerializeField] private bool m_UseGraphicAlpha = true;

		public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; } }
		public Vector2 effectDistance { get { return m_EffectDistance; } set { m_EffectDistance = value; } }
		public bool useGraphicAlpha { get { return m_UseGraphicAlpha; } set { m_UseGraphicAlpha = value; } }
	}

	public class Outline : Shadow { }

	public class PositionAsUV1 : BaseMeshEffect { }

	// Finds the graphics of its canvas under a screen point (topmost first): what a click would hit.
	[RequireComponent(typeof(Canvas))]
	public class GraphicRaycaster : BaseRaycaster
	{
		public enum BlockingObjects
		{
			None = 0,
			TwoD = 1,
			ThreeD = 2,
			All = 3
		}

		[SerializeField] private bool m_IgnoreReversedGraphics = true;
		[SerializeField] private BlockingObjects m_BlockingObjects = BlockingObjects.None;

		public bool ignoreReversedGraphics { get { return m_IgnoreReversedGraphics; } set { m_IgnoreReversedGraphics = value; } }
		public BlockingObjects blockingObjects { get { return m_BlockingObjects; } set { m_BlockingObjects = value; } }

		private Canvas canvas { get { return GetComponent<Canvas>(); } }

		public override Camera eventCamera {
			get {
				Canvas c = canvas;
				if (c == null || c.renderMode == RenderMode.ScreenSpaceOverlay) return null;
				if (c.renderMode == RenderMode.ScreenSpaceCamera && c.worldCamera == null) return null;
				return c.worldCamera != null ? c.worldCamera : Camera.main;
			}
		}

		public override int sortOrderPriority { get { Canvas c = canvas; return c != null && c.renderMode == RenderMode.ScreenSpaceOverlay ? c.sortingOrder : base.sortOrderPriority; } }

		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
			Canvas c = canvas;
			if (c == null) return;
			Camera cam = eventCamera;
			List<KeyValuePair<Graphic, int>> hits = new List<KeyValuePair<Graphic, int>>();
			int order = 0;
			Collect(transform, eventData.position, cam, hits, ref order);
			hits.Sort((a, b) => b.Value.CompareTo(a.Value));
			foreach (KeyValuePair<Graphic, int> h in hits) {
				Vector3 world;
				RectTransformUtility.ScreenPointToWorldPointInRectangle(h.Key.rectTransform, eventData.position, cam, out world);
				resultAppendList.Add(new RaycastResult {
					gameObject = h.Key.gameObject,
					module = this,
					distance = cam != null ? Vector3.Distance(cam.transform.position, world) : 0f,
					index = resultAppendList.Count,
					depth = h.Value,
					sortingOrder = c.sortingOrder,
					worldPosition = world,
					worldNormal = h.Key.transform.rotation * Vector3.back,
					screenPosition = eventData.position
				});
			}
		}

		// Drawing order: parents before children, earlier siblings before later ones.
		private static void Collect(Transform t, Vector2 sp, Camera cam, List<KeyValuePair<Graphic, int>> hits, ref int order)
		{
			if (!t.gameObject.activeInHierarchy) return;
			Graphic g = t.GetComponent<Graphic>();
			order++;
			if (g != null && g.raycastTarget && g.isActiveAndEnabled && g.Raycast(sp, cam)) {
				RectTransform rt = g.rectTransform;
				if (rt != null && RectTransformUtility.RectangleContainsScreenPoint(rt, sp, cam) && InsideMasks(t, sp, cam)) {
					hits.Add(new KeyValuePair<Graphic, int>(g, order));
				}
			}
			for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), sp, cam, hits, ref order);
		}

		private static bool InsideMasks(Transform t, Vector2 sp, Camera cam)
		{
			Transform p = t;
			while (p != null) {
				Mask m = p.GetComponent<Mask>();
				if (m != null && !m.IsRaycastLocationValid(sp, cam)) return false;
				RectMask2D m2 = p.GetComponent<RectMask2D>();
				if (m2 != null && !m2.IsRaycastLocationValid(sp, cam)) return false;
				p = p.parent;
			}
			return true;
		}
	}

	// Sets the canvas scale factor from the screen size (and keeps a screen-space root canvas the size of the screen).
	[RequireComponent(typeof(Canvas))]
	[ExecuteAlways]
	[DisallowMultipleComponent]
	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode
		{
			ConstantPixelSize = 0,
			ScaleWithScreenSize = 1,
			ConstantPhysicalSize = 2
		}

		public enum ScreenMatchMode
		{
			MatchWidthOrHeight = 0,
			Expand = 1,
			Shrink = 2
		}

		public enum Unit
		{
			Centimeters = 0,
			Millimeters = 1,
			Inches = 2,
			Points = 3,
			Picas = 4
		}

		[SerializeField] private ScaleMode m_UiScaleMode = ScaleMode.ConstantPixelSize;
		[SerializeField] protected float m_ReferencePixelsPerUnit = 100f;
		[SerializeField] protected float m_ScaleFactor = 1f;
		[SerializeField] protected Vector2 m_ReferenceResolution = new Vector2(800f, 600f);
		[SerializeField] protected ScreenMatchMode m_ScreenMatchMode = ScreenMatchMode.MatchWidthOrHeight;
		[Range(0f, 1f)] [SerializeField] protected float m_MatchWidthOrHeight;
		[SerializeField] protected Unit m_PhysicalUnit = Unit.Points;
		[SerializeField] protected float m_FallbackScreenDPI = 96f;
		[SerializeField] protected float m_DefaultSpriteDPI = 96f;
		[SerializeField] protected float m_DynamicPixelsPerUnit = 1f;

		public ScaleMode uiScaleMode { get { return m_UiScaleMode; } set { m_UiScaleMode = value; } }
		public float referencePixelsPerUnit { get { return m_ReferencePixelsPerUnit; } set { m_ReferencePixelsPerUnit = value; } }
		public float scaleFactor { get { return m_ScaleFactor; } set { m_ScaleFactor = Math.Max(0.01f, value); } }
		public Vector2 referenceResolution {
			get { return m_ReferenceResolution; }
			set {
				m_ReferenceResolution = value;
				if (m_ReferenceResolution.x > -1e-5f && m_ReferenceResolution.x < 1e-5f) m_ReferenceResolution.x = 1e-5f * Math.Sign(m_ReferenceResolution.x == 0f ? 1f : m_ReferenceResolution.x);
				if (m_ReferenceResolution.y > -1e-5f && m_ReferenceResolution.y < 1e-5f) m_ReferenceResolution.y = 1e-5f * Math.Sign(m_ReferenceResolution.y == 0f ? 1f : m_ReferenceResolution.y);
			}
		}
		public ScreenMatchMode screenMatchMode { get { return m_ScreenMatchMode; } set { m_ScreenMatchMode = value; } }
		public float matchWidthOrHeight { get { return m_MatchWidthOrHeight; } set { m_MatchWidthOrHeight = value; } }
		public Unit physicalUnit { get { return m_PhysicalUnit; } set { m_PhysicalUnit = value; } }
		public float fallbackScreenDPI { get { return m_FallbackScreenDPI; } set { m_FallbackScreenDPI = value; } }
		public float defaultSpriteDPI { get { return m_DefaultSpriteDPI; } set { m_DefaultSpriteDPI = Math.Max(1f, value); } }
		public float dynamicPixelsPerUnit { get { return m_DynamicPixelsPerUnit; } set { m_DynamicPixelsPerUnit = value; } }

		private Canvas m_Canvas { get { return GetComponent<Canvas>(); } }

		protected override void OnEnable()
		{
			base.OnEnable();
			Handle();
		}

		protected override void OnDisable()
		{
			Canvas c = m_Canvas;
			if (c != null) {
				c.scaleFactor = 1f;
				c.referencePixelsPerUnit = 100f;
			}
			base.OnDisable();
		}

		protected virtual void Update()
		{
			Handle();
		}

		protected virtual void LateUpdate()
		{
			CanvasFrameUpdate.Run();
		}

		protected virtual void Handle()
		{
			Canvas c = m_Canvas;
			if (c == null || !c.isRootCanvas) return;
			if (c.renderMode == RenderMode.WorldSpace) {
				c.scaleFactor = 1f;
				c.referencePixelsPerUnit = m_ReferencePixelsPerUnit;
				return;
			}
			switch (m_UiScaleMode) {
				case ScaleMode.ConstantPixelSize: HandleConstantPixelSize(); break;
				case ScaleMode.ScaleWithScreenSize: HandleScaleWithScreenSize(); break;
				case ScaleMode.ConstantPhysicalSize: HandleConstantPhysicalSize(); break;
			}
			c.UpdateRootRect();
		}

		protected virtual void HandleConstantPixelSize()
		{
			SetScaleFactor(m_ScaleFactor);
			SetReferencePixelsPerUnit(m_ReferencePixelsPerUnit);
		}

		// The screen over the reference resolution; between width and height the match blends in log space,
		// so a screen twice as wide and half as tall gives 1 at a match of 0.5.
		protected virtual void HandleScaleWithScreenSize()
		{
			float w = Screen.width, h = Screen.height;
			float sx = w / m_ReferenceResolution.x, sy = h / m_ReferenceResolution.y;
			float factor;
			switch (m_ScreenMatchMode) {
				case ScreenMatchMode.Expand: factor = Math.Min(sx, sy); break;
				case ScreenMatchMode.Shrink: factor = Math.Max(sx, sy); break;
				default: {
					double lw = Math.Log(sx, 2), lh = Math.Log(sy, 2);
					double blended = lw + (lh - lw) * Mathf.Clamp01(m_MatchWidthOrHeight);
					factor = (float)Math.Pow(2, blended);
					break;
				}
			}
			SetScaleFactor(factor);
			SetReferencePixelsPerUnit(m_ReferencePixelsPerUnit);
		}

		protected virtual void HandleConstantPhysicalSize()
		{
			float dpi = Screen.dpi > 0f ? Screen.dpi : m_FallbackScreenDPI;
			float unitsPerInch = 1f;
			switch (m_PhysicalUnit) {
				case Unit.Centimeters: unitsPerInch = 2.54f; break;
				case Unit.Millimeters: unitsPerInch = 25.4f; break;
				case Unit.Inches: unitsPerInch = 1f; break;
				case Unit.Points: unitsPerInch = 72f; break;
				case Unit.Picas: unitsPerInch = 6f; break;
			}
			SetScaleFactor(dpi / unitsPerInch);
			SetReferencePixelsPerUnit(m_ReferencePixelsPerUnit * unitsPerInch / m_DefaultSpriteDPI);
		}

		protected void SetScaleFactor(float scaleFactor)
		{
			Canvas c = m_Canvas;
			if (c != null) c.scaleFactor = scaleFactor;
		}

		protected void SetReferencePixelsPerUnit(float referencePixelsPerUnit)
		{
			Canvas c = m_Canvas;
			if (c != null) c.referencePixelsPerUnit = referencePixelsPerUnit;
		}
	}

	// Runs Canvas.ForceUpdateCanvases at most once a frame, from the LateUpdate of the UI components that
	// need it (canvas scalers, layout groups and fitters, scroll rects): the stand-in's "before rendering" update.
	internal static class CanvasFrameUpdate
	{
		private static int s_LastFrame = -1;

		static CanvasFrameUpdate()
		{
			Host.onReset += () => s_LastFrame = -1;
		}

		internal static void Run()
		{
			int frame = Time.frameCount;
			if (frame == s_LastFrame) return;
			s_LastFrame = frame;
			Canvas.ForceUpdateCanvases();
		}
	}
}
