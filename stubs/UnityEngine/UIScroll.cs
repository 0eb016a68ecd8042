// Stand-in for the Unity engine: UnityEngine.UI.ScrollRect (the normalized position moves the content; no drag or inertia).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour
	{
		[SerializeField] private RectTransform m_Content;
		[SerializeField] private bool m_Horizontal = true;

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }

		// 0 = left end of the content shown, 1 = right end (the content is a child of this rect, unscaled).
		public float horizontalNormalizedPosition {
			get {
				Rect view = ((RectTransform)transform).rect;
				float contentMin = m_Content.localPosition.x + m_Content.rect.xMin;
				float hidden = m_Content.rect.width - view.width;
				if (hidden <= 0f) return view.xMin > contentMin ? 1f : 0f;
				return (view.xMin - contentMin) / hidden;
			}
			set {
				if (m_Content == null) return;
				Rect view = ((RectTransform)transform).rect;
				float hidden = m_Content.rect.width - view.width;
				Vector3 local = m_Content.localPosition;
				local.x = view.xMin - value * hidden - m_Content.rect.xMin;
				m_Content.localPosition = local;
			}
		}
	}
}
