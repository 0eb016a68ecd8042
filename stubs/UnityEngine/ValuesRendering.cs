// Stand-in for the Unity engine: renderers, Material, Shader, Mesh, textures, Sprite, lights, flares, projectors,
// RenderSettings and particle emitters (values only: nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		private static readonly Dictionary<string, int> s_PropertyIds = new Dictionary<string, int>();
		private static readonly List<string> s_PropertyNames = new List<string>();

		private Shader(string shaderName) { name = shaderName; }

		// Any name is found (one Shader object per name): there are no shader files to look up.
		public static Shader Find(string name)
		{
			if (name == null) return null;
			Shader s;
			if (!s_Shaders.TryGetValue(name, out s) || s == null) {
				s = new Shader(name);
				s_Shaders[name] = s;
			}
			return s;
		}

		public static int PropertyToID(string name)
		{
			int id;
			if (!s_PropertyIds.TryGetValue(name, out id)) {
				id = s_PropertyNames.Count;
				s_PropertyNames.Add(name);
				s_PropertyIds[name] = id;
			}
			return id;
		}

		internal static string IdToName(int id)
		{
			return id >= 0 && id < s_PropertyNames.Count ? s_PropertyNames[id] : "#" + id;
		}

		public bool isSupported { get { return true; } }
		public int renderQueue { get { return 2000; } }
		public int maximumLOD { get; set; } = -1;

		public static void EnableKeyword(string keyword) { }
		public static void DisableKeyword(string keyword) { }
	}

	public class Material : Object
	{
		private Shader m_Shader;
		private Dictionary<string, object> m_PropertiesStore = new Dictionary<string, object>();
		private Dictionary<string, Vector2> m_OffsetsStore = new Dictionary<string, Vector2>();
		private Dictionary<string, Vector2> m_ScalesStore = new Dictionary<string, Vector2>();
		private HashSet<string> m_KeywordsStore = new HashSet<string>();
		private int m_RenderQueue = -1;

		// Object.Instantiate copies a Material member by member: the copy notices it is not the owner of the
		// stores and takes its own copies before first use.
		private Material m_Owner;

		private void EnsureOwnStores()
		{
			if (ReferenceEquals(m_Owner, this)) return;
			if (m_Owner != null || m_PropertiesStore != null) {
				m_PropertiesStore = new Dictionary<string, object>(m_PropertiesStore ?? new Dictionary<string, object>());
				m_OffsetsStore = new Dictionary<string, Vector2>(m_OffsetsStore ?? new Dictionary<string, Vector2>());
				m_ScalesStore = new Dictionary<string, Vector2>(m_ScalesStore ?? new Dictionary<string, Vector2>());
				m_KeywordsStore = new HashSet<string>(m_KeywordsStore ?? new HashSet<string>());
			}
			m_Owner = this;
		}

		private Dictionary<string, object> m_Properties { get { EnsureOwnStores(); return m_PropertiesStore; } }
		private Dictionary<string, Vector2> m_Offsets { get { EnsureOwnStores(); return m_OffsetsStore; } }
		private Dictionary<string, Vector2> m_Scales { get { EnsureOwnStores(); return m_ScalesStore; } }
		private HashSet<string> m_Keywords { get { EnsureOwnStores(); return m_KeywordsStore; } }

		// For Object.Instantiate and serializers that construct by reflection.
		private Material() { name = ""; }

		public Material(Shader shader)
		{
			m_Shader = shader;
			name = "";
		}

		public Material(Material source)
		{
			name = source != null ? source.name : "";
			if (source != null) CopyPropertiesFromMaterial(source);
		}

		[Obsolete("Creating materials from shader source string is no longer supported. Use Shader assets instead.")]
		public Material(string contents)
		{
			m_Shader = Shader.Find("Standard");
			name = "";
		}

		public Shader shader { get { return m_Shader; } set { m_Shader = value; } }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public int renderQueue { get { return m_RenderQueue >= 0 ? m_RenderQueue : (m_Shader != null ? m_Shader.renderQueue : 2000); } set { m_RenderQueue = value; } }
		public string[] shaderKeywords { get { return new List<string>(m_Keywords).ToArray(); } set { m_Keywords.Clear(); if (value != null) foreach (string k in value) m_Keywords.Add(k); } }
		public int passCount { get { return 1; } }
		public bool enableInstancing { get; set; }
		public bool doubleSidedGI { get; set; }

		public void CopyPropertiesFromMaterial(Material mat)
		{
			if (mat == null) return;
			m_Shader = mat.m_Shader;
			m_RenderQueue = mat.m_RenderQueue;
			m_Properties.Clear();
			foreach (KeyValuePair<string, object> kv in mat.m_Properties) m_Properties[kv.Key] = kv.Value;
			m_Offsets.Clear();
			foreach (KeyValuePair<string, Vector2> kv in mat.m_Offsets) m_Offsets[kv.Key] = kv.Value;
			m_Scales.Clear();
			foreach (KeyValuePair<string, Vector2> kv in mat.m_Scales) m_Scales[kv.Key] = kv.Value;
			m_Keywords.Clear();
			foreach (string k in mat.m_Keywords) m_Keywords.Add(k);
		}

		private T Get<T>(string name, T fallback)
		{
			object v;
			if (name != null && m_Properties.TryGetValue(name, out v) && v is T) return (T)v;
			return fallback;
		}

		// Properties that were never set read as the usual shader defaults (white colours, zero numbers).
		public bool HasProperty(string name) { return name != null && (m_Properties.ContainsKey(name) || name == "_Color" || name == "_MainTex"); }
		public bool HasProperty(int nameID) { return HasProperty(Shader.IdToName(nameID)); }

		public void SetColor(string name, Color value) { m_Properties[name] = value; }
		public void SetColor(int nameID, Color value) { SetColor(Shader.IdToName(nameID), value); }
		public Color GetColor(string name) { return Get(name, Color.white); }
		public Color GetColor(int nameID) { return GetColor(Shader.IdToName(nameID)); }

		public void SetFloat(string name, float value) { m_Properties[name] = value; }
		public void SetFloat(int nameID, float value) { SetFloat(Shader.IdToName(nameID), value); }
		public float GetFloat(string name) { object v; if (m_Properties.TryGetValue(name, out v)) { if (v is float) return (float)v; if (v is int) return (int)v; } return 0f; }
		public float GetFloat(int nameID) { return GetFloat(Shader.IdToName(nameID)); }

		public void SetInt(string name, int value) { m_Properties[name] = (float)value; }
		public void SetInt(int nameID, int value) { SetInt(Shader.IdToName(nameID), value); }
		public int GetInt(string name) { return (int)GetFloat(name); }
		public int GetInt(int nameID) { return GetInt(Shader.IdToName(nameID)); }

		public void SetVector(string name, Vector4 value) { m_Properties[name] = value; }
		public void SetVector(int nameID, Vector4 value) { SetVector(Shader.IdToName(nameID), value); }
		public Vector4 GetVector(string name) { object v; if (m_Properties.TryGetValue(name, out v)) { if (v is Vector4) return (Vector4)v; if (v is Color) return (Color)v; } return Vector4.zero; }
		public Vector4 GetVector(int nameID) { return GetVector(Shader.IdToName(nameID)); }

		public void SetTexture(string name, Texture value) { m_Properties[name] = value; }
		public void SetTexture(int nameID, Texture value) { SetTexture(Shader.IdToName(nameID), value); }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
		public Texture GetTexture(int nameID) { return GetTexture(Shader.IdToName(nameID)); }

		public void SetMatrix(string name, Matrix4x4 value) { m_Properties[name] = value; }
		public Matrix4x4 GetMatrix(string name) { return Get(name, Matrix4x4.identity); }

		public void SetTextureOffset(string name, Vector2 value) { m_Offsets[name] = value; }
		public Vector2 GetTextureOffset(string name) { Vector2 v; return m_Offsets.TryGetValue(name, out v) ? v : Vector2.zero; }
		public void SetTextureScale(string name, Vector2 value) { m_Scales[name] = value; }
		public Vector2 GetTextureScale(string name) { Vector2 v; return m_Scales.TryGetValue(name, out v) ? v : Vector2.one; }

		public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
		public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
		public bool IsKeywordEnabled(string keyword) { return m_Keywords.Contains(keyword); }

		public void SetOverrideTag(string tag, string val) { m_Properties["tag:" + tag] = val; }
		public string GetTag(string tag, bool searchFallbacks) { return Get<string>("tag:" + tag, ""); }
		public string GetTag(string tag, bool searchFallbacks, string defaultValue) { return Get<string>("tag:" + tag, defaultValue); }

		public void Lerp(Material start, Material end, float t)
		{
			foreach (KeyValuePair<string, object> kv in start.m_Properties) {
				object e;
				if (!end.m_Properties.TryGetValue(kv.Key, out e)) continue;
				if (kv.Value is Color && e is Color) m_Properties[kv.Key] = Color.Lerp((Color)kv.Value, (Color)e, t);
				else if (kv.Value is float && e is float) m_Properties[kv.Key] = Mathf.Lerp((float)kv.Value, (float)e, t);
			}
		}

		public bool SetPass(int pass) { return true; }
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
		RGB565 = 7,
		R16 = 9,
		DXT1 = 10,
		DXT5 = 12,
		RGBA4444 = 13,
		BGRA32 = 14,
		RHalf = 15,
		RGHalf = 16,
		RGBAHalf = 17,
		RFloat = 18,
		RGFloat = 19,
		RGBAFloat = 20,
		ETC_RGB4 = 34,
		ETC2_RGBA8 = 47
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1,
		Mirror = 2,
		MirrorOnce = 3
	}

	public class Texture : Object
	{
		protected int m_Width;
		protected int m_Height;

		protected Texture() { }

		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
		public int anisoLevel { get; set; } = 1;
		public float mipMapBias { get; set; }
		public Vector2 texelSize { get { return new Vector2(m_Width > 0 ? 1f / m_Width : 0f, m_Height > 0 ? 1f / m_Height : 0f); } }
	}

	// Keeps its pixels in memory (GetPixel/SetPixel work; nothing is uploaded anywhere).
	public class Texture2D : Texture
	{
		private Color[] m_PixelStore;
		private TextureFormat m_Format;
		private bool m_MipChain;
		private Texture2D m_Owner;

		// A member-by-member copy (Object.Instantiate) takes its own pixel array before first use.
		private Color[] m_Pixels {
			get {
				if (!ReferenceEquals(m_Owner, this)) {
					m_PixelStore = m_PixelStore != null ? (Color[])m_PixelStore.Clone() : new Color[m_Width * m_Height];
					m_Owner = this;
				}
				return m_PixelStore;
			}
			set { m_PixelStore = value; m_Owner = this; }
		}

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			m_Width = Math.Max(0, width);
			m_Height = Math.Max(0, height);
			m_Format = textureFormat;
			m_MipChain = mipChain;
			m_Pixels = new Color[m_Width * m_Height];
			for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = Color.white;
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height, textureFormat, mipChain) { }

		public override int width { get { return m_Width; } set { throw new Exception("Texture2D width is read-only; use Resize."); } }
		public override int height { get { return m_Height; } set { throw new Exception("Texture2D height is read-only; use Resize."); } }

		public TextureFormat format { get { return m_Format; } }
		public int mipmapCount { get { return m_MipChain ? 1 + (int)Math.Floor(Math.Log(Math.Max(1, Math.Max(m_Width, m_Height)), 2)) : 1; } }
		public bool isReadable { get { return true; } }

		private static Texture2D s_White, s_Black;

		public static Texture2D whiteTexture {
			get {
				if (s_White == null) { s_White = new Texture2D(4, 4); s_White.name = "UnityWhite"; }
				return s_White;
			}
		}

		public static Texture2D blackTexture {
			get {
				if (s_Black == null) {
					s_Black = new Texture2D(4, 4);
					s_Black.name = "UnityBlack";
					for (int i = 0; i < s_Black.m_Pixels.Length; i++) s_Black.m_Pixels[i] = new Color(0f, 0f, 0f, 0f);
				}
				return s_Black;
			}
		}

		private int Index(int x, int y)
		{
			if (m_Width == 0 || m_Height == 0) return -1;
			if (wrapMode == TextureWrapMode.Repeat) {
				x = ((x % m_Width) + m_Width) % m_Width;
				y = ((y % m_Height) + m_Height) % m_Height;
			} else {
				x = Mathf.Clamp(x, 0, m_Width - 1);
				y = Mathf.Clamp(y, 0, m_Height - 1);
			}
			return y * m_Width + x;
		}

		public Color GetPixel(int x, int y) { int i = Index(x, y); return i < 0 ? Color.clear : m_Pixels[i]; }

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
			m_Pixels[y * m_Width + x] = color;
		}

		public Color GetPixelBilinear(float u, float v)
		{
			float x = u * m_Width - 0.5f, y = v * m_Height - 0.5f;
			int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
			float fx = x - x0, fy = y - y0;
			Color a = Color.LerpUnclamped(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
			Color b = Color.LerpUnclamped(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
			return Color.LerpUnclamped(a, b, fy);
		}

		public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
		public Color[] GetPixels(int miplevel) { return GetPixels(); }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] result = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					result[j * blockWidth + i] = GetPixel(x + i, y + j);
			return result;
		}

		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length != m_Pixels.Length) throw new ArgumentException("Texture2D.SetPixels: size of data to be filled was larger than the size of data available in the source array.");
			Array.Copy(colors, m_Pixels, colors.Length);
		}

		public void SetPixels(Color[] colors, int miplevel) { SetPixels(colors); }

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					SetPixel(x + i, y + j, colors[j * blockWidth + i]);
		}

		public Color32[] GetPixels32()
		{
			Color32[] r = new Color32[m_Pixels.Length];
			for (int i = 0; i < r.Length; i++) r[i] = m_Pixels[i];
			return r;
		}

		public void SetPixels32(Color32[] colors)
		{
			if (colors == null || colors.Length != m_Pixels.Length) throw new ArgumentException("Texture2D.SetPixels32: wrong array size.");
			for (int i = 0; i < colors.Length; i++) m_Pixels[i] = colors[i];
		}

		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

		public bool Resize(int width, int height)
		{
			m_Width = Math.Max(0, width);
			m_Height = Math.Max(0, height);
			m_Pixels = new Color[m_Width * m_Height];
			return true;
		}

		public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
		{
			m_Format = format;
			m_MipChain = hasMipMap;
			return Resize(width, height);
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			m_Width = width;
			m_Height = height;
			this.depth = depth;
		}

		public int depth { get; set; }
		public static RenderTexture active { get; set; }
		public bool Create() { return true; }
		public void Release() { }
		public bool IsCreated() { return true; }
	}

	public enum SpriteMeshType
	{
		FullRect = 0,
		Tight = 1
	}

	public class Sprite : Object
	{
		private Texture2D m_Texture;
		private Rect m_Rect;
		private Vector2 m_Pivot;
		private float m_PixelsPerUnit = 100f;
		private Vector4 m_Border;

		// Unity makes sprites only through Create; the stand-in also allows new Sprite() for hosts and tests.
		public Sprite() { }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100f, 0, SpriteMeshType.Tight, Vector4.zero);
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight, Vector4.zero);
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude)
		{
			return Create(texture, rect, pivot, pixelsPerUnit, extrude, SpriteMeshType.Tight, Vector4.zero);
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType)
		{
			return Create(texture, rect, pivot, pixelsPerUnit, extrude, meshType, Vector4.zero);
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
		{
			Sprite s = new Sprite();
			s.m_Texture = texture;
			s.m_Rect = rect;
			// The pivot is given normalized and kept in pixels, as Unity reports it.
			s.m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			s.m_PixelsPerUnit = pixelsPerUnit;
			s.m_Border = border;
			s.name = texture != null ? texture.name : "";
			return s;
		}

		public Texture2D texture { get { return m_Texture; } }
		public Rect rect { get { return m_Rect; } }
		public Rect textureRect { get { return m_Rect; } }
		public Vector2 textureRectOffset { get { return Vector2.zero; } }
		public Vector2 pivot { get { return m_Pivot; } }
		public float pixelsPerUnit { get { return m_PixelsPerUnit; } }
		public Vector4 border { get { return m_Border; } }
		public bool packed { get { return false; } }

		public Bounds bounds {
			get {
				Vector2 size = m_Rect.size / m_PixelsPerUnit;
				Vector2 center = (m_Rect.size * 0.5f - m_Pivot) / m_PixelsPerUnit;
				return new Bounds(new Vector3(center.x, center.y, 0f), new Vector3(size.x, size.y, 0f));
			}
		}
	}

	public class Mesh : Object
	{
		private Vector3[] m_Vertices = new Vector3[0];
		private int[] m_Triangles = new int[0];
		private Bounds m_Bounds;

		public Mesh() { name = ""; }

		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; RecalculateBounds(); } }
		public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = value != null ? (int[])value.Clone() : new int[0]; } }
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector4[] tangents { get; set; } = new Vector4[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector2[] uv2 { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public Color32[] colors32 { get; set; } = new Color32[0];
		public int vertexCount { get { return m_Vertices.Length; } }
		public int subMeshCount { get; set; } = 1;
		public Bounds bounds { get { return m_Bounds; } set { m_Bounds = value; } }
		public bool isReadable { get { return true; } }

		public void Clear() { Clear(true); }

		public void Clear(bool keepVertexLayout)
		{
			m_Vertices = new Vector3[0];
			m_Triangles = new int[0];
			normals = new Vector3[0];
			tangents = new Vector4[0];
			uv = new Vector2[0];
			uv2 = new Vector2[0];
			colors = new Color[0];
			colors32 = new Color32[0];
			m_Bounds = new Bounds();
		}

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0) { m_Bounds = new Bounds(); return; }
			Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
			for (int i = 1; i < m_Vertices.Length; i++) b.Encapsulate(m_Vertices[i]);
			m_Bounds = b;
		}

		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[m_Vertices.Length];
			for (int i = 0; i + 2 < m_Triangles.Length; i += 3) {
				int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
				Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
				n[a] += face; n[b] += face; n[c] += face;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			normals = n;
		}

		public void RecalculateTangents() { }
		public void MarkDynamic() { }
		public void UploadMeshData(bool markNoLongerReadable) { }

		public void SetVertices(List<Vector3> inVertices) { vertices = inVertices.ToArray(); }
		public void SetTriangles(int[] triangles, int submesh) { this.triangles = triangles; }
		public void SetTriangles(List<int> triangles, int submesh) { this.triangles = triangles.ToArray(); }
		public int[] GetTriangles(int submesh) { return triangles; }
		public void SetUVs(int channel, List<Vector2> uvs) { if (channel == 0) uv = uvs.ToArray(); else uv2 = uvs.ToArray(); }
		public void SetNormals(List<Vector3> inNormals) { normals = inNormals.ToArray(); }
		public void SetColors(List<Color> inColors) { colors = inColors.ToArray(); }
	}

	public class MeshFilter : Component
	{
		[SerializeField] private Mesh m_Mesh;
		private Mesh m_Instance;

		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; m_Instance = null; } }

		// As Unity: reading mesh gives this filter its own copy of the shared mesh.
		public Mesh mesh {
			get {
				if (m_Mesh == null) return null;
				if (m_Instance == null || !ReferenceEquals(m_Mesh, m_Instance)) {
					Mesh copy = new Mesh();
					copy.name = m_Mesh.name + " Instance";
					copy.vertices = m_Mesh.vertices;
					copy.triangles = m_Mesh.triangles;
					copy.normals = m_Mesh.normals;
					copy.uv = m_Mesh.uv;
					copy.colors = m_Mesh.colors;
					copy.bounds = m_Mesh.bounds;
					m_Mesh = copy;
					m_Instance = copy;
				}
				return m_Instance;
			}
			set { m_Mesh = value; m_Instance = value; }
		}
	}

	public class Renderer : Component
	{
		[SerializeField] private bool m_Enabled = true;
		[SerializeField] private Material[] m_Materials = new Material[0];
		[SerializeField] private bool m_ReceiveShadows = true;
		[SerializeField] private int m_SortingOrder;
		[SerializeField] private string m_SortingLayerName = "Default";

		// Materials this renderer copied for itself (reading material/materials); a copy is made only once.
		[NonSerialized] private HashSet<Material> m_OwnInstances;

		private HashSet<Material> ownInstances {
			get {
				if (m_OwnInstances == null) m_OwnInstances = new HashSet<Material>(ReferenceComparer.Instance);
				return m_OwnInstances;
			}
		}

		private Material[] mats {
			get {
				if (m_Materials == null) m_Materials = new Material[0];
				return m_Materials;
			}
		}

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }
		public bool receiveShadows { get { return m_ReceiveShadows; } set { m_ReceiveShadows = value; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
		public string sortingLayerName { get { return m_SortingLayerName; } set { m_SortingLayerName = value; } }
		public int sortingLayerID { get; set; }
		public int lightmapIndex { get; set; } = -1;
		public bool castShadows { get; set; } = true;

		public Material sharedMaterial {
			get { return mats.Length > 0 ? mats[0] : null; }
			set {
				if (mats.Length == 0) m_Materials = new Material[1];
				m_Materials[0] = value;
			}
		}

		public Material[] sharedMaterials {
			get { return (Material[])mats.Clone(); }
			set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; }
		}

		private Material Instance(int index)
		{
			Material m = m_Materials[index];
			if (m == null) return null;
			if (ownInstances.Contains(m)) return m;
			Material copy = new Material(m);
			copy.name = m.name + " (Instance)";
			ownInstances.Add(copy);
			m_Materials[index] = copy;
			return copy;
		}

		// The first read makes a copy of the shared material for this renderer (as Unity), so changing it
		// leaves the shared material and other renderers alone. A renderer without any material gets a default one.
		public Material material {
			get {
				if (mats.Length == 0 || m_Materials[0] == null) {
					Material m = new Material(Shader.Find("Standard"));
					m.name = "Default-Material (Instance)";
					if (mats.Length == 0) m_Materials = new Material[1];
					m_Materials[0] = m;
					ownInstances.Add(m);
					return m;
				}
				return Instance(0);
			}
			set { sharedMaterial = value; }
		}

		public Material[] materials {
			get {
				for (int i = 0; i < mats.Length; i++) Instance(i);
				return (Material[])m_Materials.Clone();
			}
			set { sharedMaterials = value; }
		}

		public virtual Bounds bounds {
			get {
				MeshFilter mf = GetComponent<MeshFilter>();
				if (mf != null && mf.sharedMesh != null) {
					Bounds local = mf.sharedMesh.bounds;
					Vector3 c = transform.TransformPoint(local.center);
					Vector3 s = Vector3.Scale(local.size, transform.lossyScale);
					return new Bounds(c, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
				}
				return new Bounds(transform.position, Vector3.zero);
			}
		}

		internal sealed class ReferenceComparer : IEqualityComparer<Material>
		{
			public static readonly ReferenceComparer Instance = new ReferenceComparer();
			public bool Equals(Material a, Material b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Material m) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(m); }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		[SerializeField] private Mesh m_Mesh;
		[SerializeField] private Transform[] m_Bones = new Transform[0];
		[SerializeField] private Transform m_RootBone;

		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
		public Transform[] bones { get { return m_Bones; } set { m_Bones = value; } }
		public Transform rootBone { get { return m_RootBone; } set { m_RootBone = value; } }
		public bool updateWhenOffscreen { get; set; }

		private readonly Dictionary<int, float> m_BlendShapeWeights = new Dictionary<int, float>();
		public void SetBlendShapeWeight(int index, float value) { m_BlendShapeWeights[index] = value; }
		public float GetBlendShapeWeight(int index) { float v; return m_BlendShapeWeights.TryGetValue(index, out v) ? v : 0f; }
	}

	public class SpriteRenderer : Renderer
	{
		[SerializeField] private Sprite m_Sprite;
		[SerializeField] private Color m_Color = Color.white;
		[SerializeField] private bool m_FlipX;
		[SerializeField] private bool m_FlipY;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Color color { get { return m_Color; } set { m_Color = value; } }
		public bool flipX { get { return m_FlipX; } set { m_FlipX = value; } }
		public bool flipY { get { return m_FlipY; } set { m_FlipY = value; } }
	}

	public class Flare : Object { }

	public class LensFlare : Behaviour
	{
		[SerializeField] private Flare m_Flare;
		[SerializeField] private Color m_Color = Color.white;
		[SerializeField] private float m_Brightness = 1f;
		[SerializeField] private float m_FadeSpeed = 3f;

		public Flare flare { get { return m_Flare; } set { m_Flare = value; } }
		public Color color { get { return m_Color; } set { m_Color = value; } }
		public float brightness { get { return m_Brightness; } set { m_Brightness = value; } }
		public float fadeSpeed { get { return m_FadeSpeed; } set { m_FadeSpeed = value; } }
	}

	public class Projector : Behaviour
	{
		[SerializeField] private float m_NearClipPlane = 0.1f;
		[SerializeField] private float m_FarClipPlane = 100f;
		[SerializeField] private float m_FieldOfView = 60f;
		[SerializeField] private float m_AspectRatio = 1f;
		[SerializeField] private bool m_Orthographic;
		[SerializeField] private float m_OrthographicSize = 10f;
		[SerializeField] private Material m_Material;
		[SerializeField] private int m_IgnoreLayers;

		public float nearClipPlane { get { return m_NearClipPlane; } set { m_NearClipPlane = value; } }
		public float farClipPlane { get { return m_FarClipPlane; } set { m_FarClipPlane = value; } }
		public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
		public float aspectRatio { get { return m_AspectRatio; } set { m_AspectRatio = value; } }
		public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public Material material { get { return m_Material; } set { m_Material = value; } }
		public int ignoreLayers { get { return m_IgnoreLayers; } set { m_IgnoreLayers = value; } }
	}

	public enum LightType
	{
		Spot = 0,
		Directional = 1,
		Point = 2,
		Area = 3,
		Rectangle = 3,
		Disc = 4
	}

	public enum LightShadows
	{
		None = 0,
		Hard = 1,
		Soft = 2
	}

	public enum LightRenderMode
	{
		Auto = 0,
		ForcePixel = 1,
		ForceVertex = 2
	}

	public class Light : Behaviour
	{
		[SerializeField] private LightType m_Type = LightType.Point;
		[SerializeField] private Color m_Color = Color.white;
		[SerializeField] private float m_Intensity = 1f;
		[SerializeField] private float m_Range = 10f;
		[SerializeField] private float m_SpotAngle = 30f;
		[SerializeField] private LightShadows m_Shadows = LightShadows.None;
		[SerializeField] private float m_ShadowStrength = 1f;
		[SerializeField] private float m_BounceIntensity = 1f;
		[SerializeField] private int m_CullingMask = -1;
		[SerializeField] private Texture m_Cookie;
		[SerializeField] private Flare m_Flare;
		[SerializeField] private LightRenderMode m_RenderMode = LightRenderMode.Auto;

		public LightType type { get { return m_Type; } set { m_Type = value; } }
		public Color color { get { return m_Color; } set { m_Color = value; } }
		public float intensity { get { return m_Intensity; } set { m_Intensity = Math.Max(0f, value); } }
		public float range { get { return m_Range; } set { m_Range = value; } }
		public float spotAngle { get { return m_SpotAngle; } set { m_SpotAngle = value; } }
		public LightShadows shadows { get { return m_Shadows; } set { m_Shadows = value; } }
		public float shadowStrength { get { return m_ShadowStrength; } set { m_ShadowStrength = value; } }
		public float bounceIntensity { get { return m_BounceIntensity; } set { m_BounceIntensity = value; } }
		public int cullingMask { get { return m_CullingMask; } set { m_CullingMask = value; } }
		public Texture cookie { get { return m_Cookie; } set { m_Cookie = value; } }
		public Flare flare { get { return m_Flare; } set { m_Flare = value; } }
		public LightRenderMode renderMode { get { return m_RenderMode; } set { m_RenderMode = value; } }
	}

	public enum FogMode
	{
		Linear = 1,
		Exponential = 2,
		ExponentialSquared = 3
	}

	// Scene lighting settings (static values, as in Unity).
	public sealed class RenderSettings : Object
	{
		private RenderSettings() { }

		static RenderSettings()
		{
			Host.onReset += ResetToDefaults;
		}

		// Back to the values of a new scene (on Host.Reset).
		private static void ResetToDefaults()
		{
			ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
			ambientSkyColor = new Color(0.212f, 0.227f, 0.259f, 1f);
			ambientEquatorColor = new Color(0.114f, 0.125f, 0.133f, 1f);
			ambientGroundColor = new Color(0.047f, 0.043f, 0.035f, 1f);
			ambientIntensity = 1f;
			skybox = null;
			sun = null;
			fog = false;
			fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
			fogMode = FogMode.ExponentialSquared;
			fogDensity = 0.01f;
			fogStartDistance = 0f;
			fogEndDistance = 300f;
			haloStrength = 0.5f;
			flareStrength = 1f;
			flareFadeSpeed = 3f;
			reflectionIntensity = 1f;
			reflectionBounces = 1;
		}

		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static Color ambientSkyColor { get; set; } = new Color(0.212f, 0.227f, 0.259f, 1f);
		public static Color ambientEquatorColor { get; set; } = new Color(0.114f, 0.125f, 0.133f, 1f);
		public static Color ambientGroundColor { get; set; } = new Color(0.047f, 0.043f, 0.035f, 1f);
		public static float ambientIntensity { get; set; } = 1f;
		public static Material skybox { get; set; }
		public static Light sun { get; set; }
		public static bool fog { get; set; }
		public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
		public static float fogDensity { get; set; } = 0.01f;
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
		public static float haloStrength { get; set; } = 0.5f;
		public static float flareStrength { get; set; } = 1f;
		public static float flareFadeSpeed { get; set; } = 3f;
		public static float reflectionIntensity { get; set; } = 1f;
		public static int reflectionBounces { get; set; } = 1;
	}

	// The legacy particle system (Unity 4/5): the emitter only holds its settings and a particle count.
	public class ParticleEmitter : Component
	{
		[SerializeField] private bool m_Enabled = true;
		[SerializeField] private bool m_Emit = true;
		[SerializeField] private float m_MinSize = 0.1f;
		[SerializeField] private float m_MaxSize = 0.1f;
		[SerializeField] private float m_MinEnergy = 3f;
		[SerializeField] private float m_MaxEnergy = 3f;
		[SerializeField] private float m_MinEmission = 50f;
		[SerializeField] private float m_MaxEmission = 50f;
		[SerializeField] private float m_EmitterVelocityScale = 0.05f;
		[SerializeField] private Vector3 m_WorldVelocity;
		[SerializeField] private Vector3 m_LocalVelocity;
		[SerializeField] private Vector3 m_RndVelocity;
		[SerializeField] private bool m_UseWorldSpace = true;
		[SerializeField] private bool m_RndRotation;
		[SerializeField] private float m_AngularVelocity;
		[SerializeField] private float m_RndAngularVelocity;

		[NonSerialized] private int m_ParticleCount;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool emit { get { return m_Emit; } set { m_Emit = value; } }
		public float minSize { get { return m_MinSize; } set { m_MinSize = value; } }
		public float maxSize { get { return m_MaxSize; } set { m_MaxSize = value; } }
		public float minEnergy { get { return m_MinEnergy; } set { m_MinEnergy = value; } }
		public float maxEnergy { get { return m_MaxEnergy; } set { m_MaxEnergy = value; } }
		public float minEmission { get { return m_MinEmission; } set { m_MinEmission = value; } }
		public float maxEmission { get { return m_MaxEmission; } set { m_MaxEmission = value; } }
		public float emitterVelocityScale { get { return m_EmitterVelocityScale; } set { m_EmitterVelocityScale = value; } }
		public Vector3 worldVelocity { get { return m_WorldVelocity; } set { m_WorldVelocity = value; } }
		public Vector3 localVelocity { get { return m_LocalVelocity; } set { m_LocalVelocity = value; } }
		public Vector3 rndVelocity { get { return m_RndVelocity; } set { m_RndVelocity = value; } }
		public bool useWorldSpace { get { return m_UseWorldSpace; } set { m_UseWorldSpace = value; } }
		public bool rndRotation { get { return m_RndRotation; } set { m_RndRotation = value; } }
		public float angularVelocity { get { return m_AngularVelocity; } set { m_AngularVelocity = value; } }
		public float rndAngularVelocity { get { return m_RndAngularVelocity; } set { m_RndAngularVelocity = value; } }

		// Particles emitted by Emit calls and not cleared yet (the stand-in does not age them).
		public int particleCount { get { return m_ParticleCount; } }

		public void Emit() { Emit(Mathf.RoundToInt(Random.Range(m_MinEmission, m_MaxEmission))); }
		public void Emit(int count) { if (count > 0) m_ParticleCount += count; }
		public void ClearParticles() { m_ParticleCount = 0; }
	}

	public class EllipsoidParticleEmitter : ParticleEmitter
	{
		public Vector3 ellipsoid = Vector3.one;
		public float minEmitterRange;
	}

	// A minimal ParticleSystem: play state, the classic top-level settings and a particle count.
	public class ParticleSystem : Component
	{
		[SerializeField] private bool m_PlayOnAwake = true;
		[SerializeField] private bool m_Loop = true;
		[SerializeField] private float m_Duration = 5f;
		[SerializeField] private float m_StartLifetime = 5f;
		[SerializeField] private float m_StartSpeed = 5f;
		[SerializeField] private float m_StartSize = 1f;
		[SerializeField] private Color m_StartColor = Color.white;
		[SerializeField] private float m_EmissionRate = 10f;
		[SerializeField] private float m_PlaybackSpeed = 1f;
		[SerializeField] private int m_MaxParticles = 1000;

		[NonSerialized] private bool m_Playing;
		[NonSerialized] private bool m_Paused;
		[NonSerialized] private int m_ParticleCount;
		[NonSerialized] private float m_StartTime;

		public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public float duration { get { return m_Duration; } }
		public float startLifetime { get { return m_StartLifetime; } set { m_StartLifetime = value; } }
		public float startSpeed { get { return m_StartSpeed; } set { m_StartSpeed = value; } }
		public float startSize { get { return m_StartSize; } set { m_StartSize = value; } }
		public Color startColor { get { return m_StartColor; } set { m_StartColor = value; } }
		public float emissionRate { get { return m_EmissionRate; } set { m_EmissionRate = value; } }
		public float playbackSpeed { get { return m_PlaybackSpeed; } set { m_PlaybackSpeed = value; } }
		public int maxParticles { get { return m_MaxParticles; } set { m_MaxParticles = value; } }

		public bool isPlaying {
			get {
				if (!m_Playing || m_Paused) return false;
				if (!m_Loop && Time.time - m_StartTime > m_Duration + m_StartLifetime) m_Playing = false;
				return m_Playing;
			}
		}
		public bool isPaused { get { return m_Paused; } }
		public bool isStopped { get { return !m_Playing && !m_Paused; } }
		public bool isEmitting { get { return isPlaying; } }
		public int particleCount { get { return m_ParticleCount; } }
		public float time { get { return m_Playing ? Time.time - m_StartTime : 0f; } set { m_StartTime = Time.time - value; } }

		private IEnumerable<ParticleSystem> Systems(bool withChildren)
		{
			if (!withChildren) return new[] { this };
			return GetComponentsInChildren<ParticleSystem>(true);
		}

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren)) {
				if (!ps.m_Playing || ps.m_Paused) {
					if (!ps.m_Paused) ps.m_StartTime = Time.time;
					ps.m_Playing = true;
					ps.m_Paused = false;
				}
			}
		}

		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren)) { ps.m_Playing = false; ps.m_Paused = false; }
		}

		public void Pause() { Pause(true); }
		public void Pause(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren)) if (ps.m_Playing) ps.m_Paused = true;
		}

		public void Clear() { Clear(true); }
		public void Clear(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren)) ps.m_ParticleCount = 0;
		}

		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren)) if (ps.isPlaying || ps.m_ParticleCount > 0) return true;
			return false;
		}

		public void Emit(int count) { if (count > 0) m_ParticleCount = Math.Min(m_MaxParticles, m_ParticleCount + count); }
	}
}
