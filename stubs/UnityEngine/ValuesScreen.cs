// Stand-in for the Unity engine: Screen, GUIStyle, Canvas and CanvasGroup (values only, no drawing).
namespace UnityEngine
{
	// The screen of the stand-in: 1280 x 720 unless the host or a test sets another size.
	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	public class GUIStyle { }

	public class Canvas : Behaviour
	{
		public float scaleFactor { get; set; } = 1f;

		// Nothing is laid out or drawn, so there is nothing to bring up to date.
		public static void ForceUpdateCanvases() { }
	}

	public class CanvasGroup : Behaviour
	{
		[SerializeField] private float m_Alpha = 1f;

		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
	}
}
