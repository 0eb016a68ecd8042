// Stand-in for the Unity engine: Screen, GUIStyle, Font, Canvas, CanvasGroup and CanvasRenderer (values only, no drawing).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScreenOrientation
	{
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		Landscape = 3,
		LandscapeRight = 4,
		AutoRotation = 5
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }

		public override string ToString() { return string.Format("{0} x {1} @ {2}Hz", width, height, refreshRate); }
	}

	// The screen of the stand-in: 1280 x 720 unless the host or a test sets another size (SetResolution or the setters).
	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		public static float dpi { get; internal set; } = 96f;
		public static bool fullScreen { get; set; } = true;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static bool autorotateToPortrait { get; set; } = true;
		public static bool autorotateToPortraitUpsideDown { get; set; } = true;
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static bool showCursor { get; set; } = true;

		public static Resolution currentResolution {
			get { return new Resolution { width = width, height = height, refreshRate = 60 }; }
		}

		public static Resolution[] resolutions { get { return new[] { currentResolution }; } }

		public static Rect safeArea { get { return new Rect(0f, 0f, width, height); } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			Screen.fullScreen = fullscreen;
		}

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			SetResolution(width, height, fullscreen);
		}
	}

	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}

	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3
	}

	public enum TextClipping
	{
		Overflow = 0,
		Clip = 1
	}

	public class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }

		public int fontSize { get; set; } = 16;
		public bool dynamic { get { return true; } }
		public string[] fontNames { get; set; } = new string[0];

		public static Font CreateDynamicFontFromOSFont(string fontname, int size)
		{
			Font f = new Font(fontname);
			f.fontSize = size;
			f.fontNames = new[] { fontname };
			return f;
		}

		public static string[] GetOSInstalledFontNames() { return new[] { "Arial" }; }

		public bool HasCharacter(char c) { return true; }
	}

	[Serializable]
	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	[Serializable]
	public class GUIStyle
	{
		public string name = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle = FontStyle.Normal;
		public TextAnchor alignment = TextAnchor.UpperLeft;
		public bool wordWrap;
		public bool richText = true;
		public TextClipping clipping = TextClipping.Overflow;
		public float fixedWidth;
		public float fixedHeight;
		public bool stretchWidth = true;
		public bool stretchHeight;
		public Vector2 contentOffset;
		public RectOffset padding = new RectOffset();
		public RectOffset margin = new RectOffset();
		public RectOffset border = new RectOffset();
		public RectOffset overflow = new RectOffset();
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyleState focused = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState();
		public GUIStyleState onHover = new GUIStyleState();
		public GUIStyleState onActive = new GUIStyleState();
		public GUIStyleState onFocused = new GUIStyleState();

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			if (other == null) return;
			name = other.name;
			font = other.font;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
			richText = other.richText;
			clipping = other.clipping;
			fixedWidth = other.fixedWidth;
			fixedHeight = other.fixedHeight;
			stretchWidth = other.stretchWidth;
			stretchHeight = other.stretchHeight;
			contentOffset = other.contentOffset;
			padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
			margin = new RectOffset(other.margin.left, other.margin.right, other.margin.top, other.margin.bottom);
			border = new RectOffset(other.border.left, other.border.right, other.border.top, other.border.bottom);
			overflow = new RectOffset(other.overflow.left, other.overflow.right, other.overflow.top, other.overflow.bottom);
			normal = CopyState(other.normal);
			hover = CopyState(other.hover);
			active = CopyState(other.active);
			focused = CopyState(other.focused);
			onNormal = CopyState(other.onNormal);
			onHover = CopyState(other.onHover);
			onActive = CopyState(other.onActive);
			onFocused = CopyState(other.onFocused);
		}

		private static GUIStyleState CopyState(GUIStyleState s)
		{
			GUIStyleState c = new GUIStyleState();
			if (s != null) { c.textColor = s.textColor; c.background = s.background; }
			return c;
		}

		public static GUIStyle none { get { return new GUIStyle(); } }

		public float lineHeight { get { return (fontSize > 0 ? fontSize : 16) * 1.15f; } }

		public override string ToString() { return string.Format("GUIStyle '{0}'", name); }
	}

	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1,
		WorldSpace = 2
	}

	[RequireComponent(typeof(RectTransform))]
	public class Canvas : Behaviour
	{
		[SerializeField] private RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
		[SerializeField] private Camera m_Camera;
		[SerializeField] private float m_PlaneDistance = 100f;
		[SerializeField] private bool m_PixelPerfect;
		[SerializeField] private bool m_OverrideSorting;
		[SerializeField] private int m_SortingOrder;
		[SerializeField] private string m_SortingLayerName = "Default";
		[SerializeField] private int m_TargetDisplay;
		[SerializeField] private float m_ScaleFactor = 1f;
		[SerializeField] private float m_ReferencePixelsPerUnit = 100f;

		public delegate void WillRenderCanvases();
		public static event WillRenderCanvases willRenderCanvases;

		public RenderMode renderMode { get { return m_RenderMode; } set { m_RenderMode = value; } }
		public Camera worldCamera { get { return m_Camera; } set { m_Camera = value; } }
		public float planeDistance { get { return m_PlaneDistance; } set { m_PlaneDistance = value; } }
		public bool pixelPerfect { get { return m_PixelPerfect; } set { m_PixelPerfect = value; } }
		public bool overrideSorting { get { return m_OverrideSorting; } set { m_OverrideSorting = value; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
		public string sortingLayerName { get { return m_SortingLayerName; } set { m_SortingLayerName = value; } }
		public int targetDisplay { get { return m_TargetDisplay; } set { m_TargetDisplay = value; } }
		public float referencePixelsPerUnit { get { return m_ReferencePixelsPerUnit; } set { m_ReferencePixelsPerUnit = value; } }
		public int renderOrder { get { return 0; } }
		public int cachedSortingLayerValue { get { return 0; } }

		// Only a root canvas has its own scale factor; a nested one uses its root's.
		public float scaleFactor {
			get { Canvas root = rootCanvas; return root == this || root == null ? m_ScaleFactor : root.scaleFactor; }
			set { m_ScaleFactor = value > 0f ? value : m_ScaleFactor; }
		}

		public bool isRootCanvas { get { return FindParentCanvas() == null; } }

		public Canvas rootCanvas {
			get {
				Canvas c = this;
				Canvas p = FindParentCanvas();
				while (p != null) {
					c = p;
					p = p.FindParentCanvas();
				}
				return c;
			}
		}

		public bool isActiveAndRoot { get { return isActiveAndEnabled && isRootCanvas; } }

		private Canvas FindParentCanvas()
		{
			Transform t = transform.parent;
			while (t != null) {
				Canvas c = t.GetComponent<Canvas>();
				if (c != null && c.enabled) return c;
				t = t.parent;
			}
			return null;
		}

		// Brings every UI layout up to date: screen-space root canvases take the screen size, layout groups and fitters run.
		public static void ForceUpdateCanvases()
		{
			foreach (Canvas c in Object.FindObjectsOfType<Canvas>()) {
				if (c != null && c.isActiveAndEnabled) c.UpdateRootRect();
			}
			if (willRenderCanvases != null) willRenderCanvases();
			UnityEngine.UI.LayoutRebuilder.RebuildAll();
			UnityEngine.UI.Graphic.RebuildDirtyGraphics();
		}

		// A screen-space root canvas covers the screen: its world units are screen pixels (overlay) or it
		// sits planeDistance in front of its camera (camera mode), and it measures screen size / scaleFactor.
		internal void UpdateRootRect()
		{
			if (!isRootCanvas || m_RenderMode == RenderMode.WorldSpace) return;
			RectTransform rt = transform as RectTransform;
			if (rt == null) return;
			float scale = m_ScaleFactor > 0f ? m_ScaleFactor : 1f;
			Vector2 size = new Vector2(Screen.width / scale, Screen.height / scale);
			if (rt.anchorMin != Vector2.zero) rt.anchorMin = Vector2.zero;
			if (rt.anchorMax != Vector2.zero) rt.anchorMax = Vector2.zero;
			if (rt.pivot != new Vector2(0.5f, 0.5f)) rt.pivot = new Vector2(0.5f, 0.5f);
			if (rt.sizeDelta != size) rt.sizeDelta = size;
			if (m_RenderMode == RenderMode.ScreenSpaceCamera && m_Camera != null) {
				Transform cam = m_Camera.transform;
				float worldHeight = m_Camera.orthographic ? 2f * m_Camera.orthographicSize
					: 2f * m_PlaneDistance * (float)Math.Tan(m_Camera.fieldOfView * Mathf.Deg2Rad * 0.5f);
				float s = worldHeight / size.y;
				rt.rotation = cam.rotation;
				rt.position = cam.position + cam.rotation * new Vector3(0f, 0f, m_PlaneDistance);
				rt.localScale = new Vector3(s, s, s);
			} else {
				rt.rotation = Quaternion.identity;
				rt.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
				rt.localScale = new Vector3(scale, scale, scale);
			}
		}

		public static Material GetDefaultCanvasMaterial() { return UnityEngine.UI.Graphic.defaultGraphicMaterial; }
		public static Material GetETC1SupportedCanvasMaterial() { return UnityEngine.UI.Graphic.defaultGraphicMaterial; }
	}

	public class CanvasGroup : Behaviour
	{
		[SerializeField] private float m_Alpha = 1f;
		[SerializeField] private bool m_Interactable = true;
		[SerializeField] private bool m_BlocksRaycasts = true;
		[SerializeField] private bool m_IgnoreParentGroups;

		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public bool blocksRaycasts { get { return m_BlocksRaycasts; } set { m_BlocksRaycasts = value; } }
		public bool ignoreParentGroups { get { return m_IgnoreParentGroups; } set { m_IgnoreParentGroups = value; } }

		public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) { return blocksRaycasts; }
	}

	// What a UI graphic would hand to the renderer: its alpha and colour multipliers (CrossFadeAlpha/CrossFadeColor
	// fade them over time; the value is worked out from the clock whenever it is read).
	public class CanvasRenderer : Component
	{
		[NonSerialized] private Color m_Color = Color.white;
		[NonSerialized] private Color m_FadeFrom = Color.white;
		[NonSerialized] private Color m_FadeTo = Color.white;
		[NonSerialized] private float m_FadeStart;
		[NonSerialized] private float m_FadeDuration;
		[NonSerialized] private bool m_FadeUnscaled;
		[NonSerialized] private bool m_Fading;
		[NonSerialized] private Material m_Material;
		[NonSerialized] private Texture m_Texture;

		public bool cull { get; set; }
		public bool hasMoved { get { return false; } }
		public int absoluteDepth { get { return 0; } }
		public int materialCount { get { return m_Material != null ? 1 : 0; } set { } }

		private float Now { get { return m_FadeUnscaled ? Time.unscaledTime : Time.time; } }

		private Color Current {
			get {
				if (!m_Fading) return m_Color;
				float t = m_FadeDuration <= 0f ? 1f : (Now - m_FadeStart) / m_FadeDuration;
				if (t >= 1f) {
					m_Fading = false;
					m_Color = m_FadeTo;
					return m_Color;
				}
				return Color.Lerp(m_FadeFrom, m_FadeTo, t);
			}
		}

		public Color GetColor() { return Current; }
		public void SetColor(Color color) { m_Fading = false; m_Color = color; }
		public float GetAlpha() { return Current.a; }
		public void SetAlpha(float alpha) { Color c = Current; c.a = alpha; SetColor(c); }
		public float GetInheritedAlpha() { return GetAlpha(); }

		internal void FadeTo(Color target, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
		{
			Color from = Current;
			Color to = from;
			if (useRGB) { to.r = target.r; to.g = target.g; to.b = target.b; }
			if (useAlpha) to.a = target.a;
			if (duration <= 0f) {
				SetColor(to);
				return;
			}
			m_FadeFrom = from;
			m_FadeTo = to;
			m_FadeUnscaled = ignoreTimeScale;
			m_FadeStart = Now;
			m_FadeDuration = duration;
			m_Fading = true;
		}

		public void SetMaterial(Material material, int index) { m_Material = material; }
		public void SetMaterial(Material material, Texture texture) { m_Material = material; m_Texture = texture; }
		public Material GetMaterial() { return m_Material; }
		public Material GetMaterial(int index) { return m_Material; }
		public void SetTexture(Texture texture) { m_Texture = texture; }
		public void Clear() { }
		public void EnableRectClipping(Rect rect) { }
		public void DisableRectClipping() { }
	}
}
