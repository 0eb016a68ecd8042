// Stand-in for the Unity engine: UnityEngine.UI graphics (Graphic, Text, Image) and CanvasScaler. Values only: nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	// Base of every UI graphic: its colour (alpha in color.a).
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] private Color m_Color = Color.white;

		/// <summary>
		/// Setting the colour only stores it; Unity's Graphic also marks its vertices dirty so the
		/// change gets redrawn.
		/// </summary>
		public virtual Color color { get { return m_Color; } set { m_Color = value; } }

		protected virtual void UpdateMaterial() { }
	}

	public class Text : Graphic
	{
		[SerializeField] protected string m_Text = string.Empty;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
	}

	public class Image : Graphic
	{
		public enum Type
		{
			Simple = 0,
			Sliced = 1,
			Tiled = 2,
			Filled = 3
		}

		[SerializeField] private Sprite m_Sprite;
		[SerializeField] private Type m_Type = Type.Simple;
		[SerializeField] private float m_FillAmount = 1f;
		[SerializeField] private bool m_FillClockwise = true;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Type type { get { return m_Type; } set { m_Type = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
		public bool fillClockwise { get { return m_FillClockwise; } set { m_FillClockwise = value; } }
	}

	public class CanvasScaler : UIBehaviour
	{
		[SerializeField] protected Vector2 m_ReferenceResolution = new Vector2(800f, 600f);

		public Vector2 referenceResolution { get { return m_ReferenceResolution; } set { m_ReferenceResolution = value; } }
	}
}
