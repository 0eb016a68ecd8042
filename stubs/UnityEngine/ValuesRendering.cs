// Stand-in for the Unity engine: renderers, Material, Shader, Sprite, flares, projectors, RenderSettings and
// particle emitters (values only: nothing is drawn).
namespace UnityEngine
{
	public class Shader : Object
	{
		// Any name is found: there are no shader files to look up.
		public static Shader Find(string name)
		{
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Material : Object
	{
		private Shader m_Shader;

		public Material(Shader shader) { m_Shader = shader; }

		public Material(Material source)
		{
			name = source.name;
			m_Shader = source.m_Shader;
			color = source.color;
		}

		public Color color { get; set; } = Color.white;
	}

	public class Sprite : Object { }

	public class Renderer : Component
	{
		[SerializeField] private Material m_Material;

		// Whether m_Material is this renderer's own copy (a clone reads a shared one and copies it again).
		[System.NonSerialized] private bool m_OwnMaterial;

		public Material sharedMaterial { get { return m_Material; } set { m_Material = value; m_OwnMaterial = false; } }

		// The first read copies a shared material for this renderer (a default one when there is none, as Unity),
		// so changing it leaves the shared material and other renderers alone; one assigned here is the renderer's own.
		public Material material {
			get {
				if (m_OwnMaterial) return m_Material;
				m_Material = m_Material != null ? new Material(m_Material) : new Material(Shader.Find("Standard"));
				m_Material.name += " (Instance)";
				m_OwnMaterial = true;
				return m_Material;
			}
			set { m_Material = value; m_OwnMaterial = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class LensFlare : Behaviour
	{
		public float brightness { get; set; } = 1f;
	}

	public class Projector : Behaviour
	{
		public float aspectRatio { get; set; } = 1f;
		public float orthographicSize { get; set; } = 10f;
	}

	// Scene lighting settings (static values, as in Unity).
	public static class RenderSettings
	{
		static RenderSettings()
		{
			Host.onReset += () => { ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f); skybox = null; };
		}

		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static Material skybox { get; set; }
	}

	// The legacy particle emitter: it only holds its particle sizes.
	public class EllipsoidParticleEmitter : Component
	{
		[SerializeField] private float m_MinSize = 0.1f;
		[SerializeField] private float m_MaxSize = 0.1f;

		public float minSize { get { return m_MinSize; } set { m_MinSize = value; } }
		public float maxSize { get { return m_MaxSize; } set { m_MaxSize = value; } }
	}
}
