// Stand-in for the Unity engine: Terrain, TerrainData (height map and splat maps really stored), TerrainLayer, TerrainCollider.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public class TerrainLayer : Object
	{
		public Texture2D diffuseTexture;
		public Texture2D normalMapTexture;
		public Vector2 tileSize = new Vector2(15f, 15f);
		public Vector2 tileOffset;
	}

	[Serializable]
	public sealed class SplatPrototype
	{
		public Texture2D texture;
		public Texture2D normalMap;
		public Vector2 tileSize = new Vector2(15f, 15f);
		public Vector2 tileOffset;
	}

	// Heights are 0..1 (times size.y in world units), indexed [y, x]; splat weights [y, x, layer].
	public class TerrainData : Object
	{
		private int m_HeightmapResolution = 33;
		private float[,] m_HeightStore;
		private int m_AlphamapResolution = 16;
		private int m_AlphamapLayers;
		private float[,,] m_AlphamapStore;
		private TerrainData m_Owner;

		// Object.Instantiate copies member by member: a copy takes its own arrays before first use, so
		// editing it leaves the original alone.
		private void EnsureOwnStores()
		{
			if (ReferenceEquals(m_Owner, this)) return;
			if (m_HeightStore != null) m_HeightStore = (float[,])m_HeightStore.Clone();
			if (m_AlphamapStore != null) m_AlphamapStore = (float[,,])m_AlphamapStore.Clone();
			m_Owner = this;
		}

		private float[,] m_Heights {
			get { EnsureOwnStores(); return m_HeightStore; }
			set { EnsureOwnStores(); m_HeightStore = value; }
		}

		private float[,,] m_Alphamaps {
			get { EnsureOwnStores(); return m_AlphamapStore; }
			set { EnsureOwnStores(); m_AlphamapStore = value; }
		}
		private Vector3 m_Size = new Vector3(1000f, 600f, 1000f);
		private TerrainLayer[] m_TerrainLayers = new TerrainLayer[0];
		private SplatPrototype[] m_SplatPrototypes = new SplatPrototype[0];

		public TerrainData()
		{
			m_Heights = new float[m_HeightmapResolution, m_HeightmapResolution];
			m_Alphamaps = new float[m_AlphamapResolution, m_AlphamapResolution, 0];
		}

		public int heightmapResolution {
			get { return m_HeightmapResolution; }
			set {
				int res = Mathf.Clamp(value, 33, 4097);
				// Resolutions are 2^n + 1.
				res = Mathf.NextPowerOfTwo(res - 1) + 1;
				if (res == m_HeightmapResolution) return;
				Vector3 size = m_Size;
				m_HeightmapResolution = res;
				m_Heights = new float[res, res];
				m_Size = size;
			}
		}

		public int heightmapWidth { get { return m_HeightmapResolution; } }
		public int heightmapHeight { get { return m_HeightmapResolution; } }

		public Vector3 size { get { return m_Size; } set { m_Size = value; } }

		public Vector3 heightmapScale {
			get { return new Vector3(m_Size.x / (m_HeightmapResolution - 1), m_Size.y, m_Size.z / (m_HeightmapResolution - 1)); }
		}

		public Bounds bounds {
			get { return new Bounds(m_Size * 0.5f, m_Size); }
		}

		private void CheckRegion(int xBase, int yBase, int width, int height, int resX, int resY, string what)
		{
			if (xBase < 0 || yBase < 0 || width < 0 || height < 0 || xBase + width > resX || yBase + height > resY)
				throw new ArgumentException(string.Format("Trying to access out-of-bounds terrain {0} information.", what));
		}

		public float[,] GetHeights(int xBase, int yBase, int width, int height)
		{
			CheckRegion(xBase, yBase, width, height, m_HeightmapResolution, m_HeightmapResolution, "height map");
			float[,] result = new float[height, width];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
					result[y, x] = m_Heights[yBase + y, xBase + x];
			return result;
		}

		public void SetHeights(int xBase, int yBase, float[,] heights)
		{
			if (heights == null) throw new NullReferenceException();
			int height = heights.GetLength(0), width = heights.GetLength(1);
			CheckRegion(xBase, yBase, width, height, m_HeightmapResolution, m_HeightmapResolution, "height map");
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
					m_Heights[yBase + y, xBase + x] = Mathf.Clamp01(heights[y, x]);
		}

		public void SetHeightsDelayLOD(int xBase, int yBase, float[,] heights) { SetHeights(xBase, yBase, heights); }

		// The height in world units (relative to the terrain) at a height map sample.
		public float GetHeight(int x, int y)
		{
			x = Mathf.Clamp(x, 0, m_HeightmapResolution - 1);
			y = Mathf.Clamp(y, 0, m_HeightmapResolution - 1);
			return m_Heights[y, x] * m_Size.y;
		}

		// x and y normalized 0..1 across the terrain; bilinear between samples.
		public float GetInterpolatedHeight(float x, float y)
		{
			float fx = Mathf.Clamp01(x) * (m_HeightmapResolution - 1);
			float fy = Mathf.Clamp01(y) * (m_HeightmapResolution - 1);
			int x0 = (int)Math.Floor(fx), y0 = (int)Math.Floor(fy);
			int x1 = Math.Min(x0 + 1, m_HeightmapResolution - 1), y1 = Math.Min(y0 + 1, m_HeightmapResolution - 1);
			float tx = fx - x0, ty = fy - y0;
			float a = Mathf.LerpUnclamped(m_Heights[y0, x0], m_Heights[y0, x1], tx);
			float b = Mathf.LerpUnclamped(m_Heights[y1, x0], m_Heights[y1, x1], tx);
			return Mathf.LerpUnclamped(a, b, ty) * m_Size.y;
		}

		public Vector3 GetInterpolatedNormal(float x, float y)
		{
			float step = 1f / Math.Max(1, m_HeightmapResolution - 1);
			float hl = GetInterpolatedHeight(x - step, y), hr = GetInterpolatedHeight(x + step, y);
			float hd = GetInterpolatedHeight(x, y - step), hu = GetInterpolatedHeight(x, y + step);
			Vector3 scale = heightmapScale;
			return new Vector3((hl - hr) / (2f * scale.x), 2f, (hd - hu) / (2f * scale.z)).normalized;
		}

		public float GetSteepness(float x, float y)
		{
			return Vector3.Angle(GetInterpolatedNormal(x, y), Vector3.up);
		}

		public int alphamapResolution {
			get { return m_AlphamapResolution; }
			set {
				int res = Mathf.Clamp(value, 16, 2048);
				if (res == m_AlphamapResolution) return;
				m_AlphamapResolution = res;
				ResetAlphamaps();
			}
		}

		public int alphamapWidth { get { return m_AlphamapResolution; } }
		public int alphamapHeight { get { return m_AlphamapResolution; } }
		public int alphamapLayers { get { return m_AlphamapLayers; } }
		public int baseMapResolution { get; set; } = 16;

		// The number of splat layers follows the layers given (the first layer starts at full weight).
		public TerrainLayer[] terrainLayers {
			get { return (TerrainLayer[])m_TerrainLayers.Clone(); }
			set {
				m_TerrainLayers = value != null ? (TerrainLayer[])value.Clone() : new TerrainLayer[0];
				SetLayerCount(m_TerrainLayers.Length);
			}
		}

		public SplatPrototype[] splatPrototypes {
			get { return (SplatPrototype[])m_SplatPrototypes.Clone(); }
			set {
				m_SplatPrototypes = value != null ? (SplatPrototype[])value.Clone() : new SplatPrototype[0];
				SetLayerCount(m_SplatPrototypes.Length);
			}
		}

		private void SetLayerCount(int layers)
		{
			if (layers == m_AlphamapLayers) return;
			float[,,] old = m_Alphamaps;
			int oldLayers = m_AlphamapLayers;
			m_AlphamapLayers = layers;
			m_Alphamaps = new float[m_AlphamapResolution, m_AlphamapResolution, layers];
			for (int y = 0; y < m_AlphamapResolution; y++) {
				for (int x = 0; x < m_AlphamapResolution; x++) {
					for (int l = 0; l < layers; l++) {
						if (l < oldLayers) m_Alphamaps[y, x, l] = old[y, x, l];
						else if (l == 0) m_Alphamaps[y, x, l] = 1f;
					}
				}
			}
		}

		private void ResetAlphamaps()
		{
			m_Alphamaps = new float[m_AlphamapResolution, m_AlphamapResolution, m_AlphamapLayers];
			if (m_AlphamapLayers > 0) {
				for (int y = 0; y < m_AlphamapResolution; y++)
					for (int x = 0; x < m_AlphamapResolution; x++)
						m_Alphamaps[y, x, 0] = 1f;
			}
		}

		public float[,,] GetAlphamaps(int x, int y, int width, int height)
		{
			CheckRegion(x, y, width, height, m_AlphamapResolution, m_AlphamapResolution, "alpha map");
			float[,,] result = new float[height, width, m_AlphamapLayers];
			for (int j = 0; j < height; j++)
				for (int i = 0; i < width; i++)
					for (int l = 0; l < m_AlphamapLayers; l++)
						result[j, i, l] = m_Alphamaps[y + j, x + i, l];
			return result;
		}

		public void SetAlphamaps(int x, int y, float[,,] map)
		{
			if (map == null) throw new NullReferenceException();
			if (map.GetLength(2) != m_AlphamapLayers)
				throw new ArgumentException("Float array size wrong (layers should be " + m_AlphamapLayers + ")");
			int height = map.GetLength(0), width = map.GetLength(1);
			CheckRegion(x, y, width, height, m_AlphamapResolution, m_AlphamapResolution, "alpha map");
			for (int j = 0; j < height; j++)
				for (int i = 0; i < width; i++)
					for (int l = 0; l < m_AlphamapLayers; l++)
						m_Alphamaps[y + j, x + i, l] = map[j, i, l];
		}

		public void RefreshPrototypes() { }
		public void SyncHeightmap() { }
	}

	public class Terrain : Behaviour
	{
		[SerializeField] private TerrainData m_TerrainData;
		[SerializeField] private float m_HeightmapPixelError = 5f;
		[SerializeField] private float m_BasemapDistance = 1000f;
		[SerializeField] private bool m_DrawTreesAndFoliage = true;
		[SerializeField] private Material m_MaterialTemplate;

		public TerrainData terrainData { get { return m_TerrainData; } set { m_TerrainData = value; } }
		public float heightmapPixelError { get { return m_HeightmapPixelError; } set { m_HeightmapPixelError = value; } }
		public float basemapDistance { get { return m_BasemapDistance; } set { m_BasemapDistance = value; } }
		public bool drawTreesAndFoliage { get { return m_DrawTreesAndFoliage; } set { m_DrawTreesAndFoliage = value; } }
		public Material materialTemplate { get { return m_MaterialTemplate; } set { m_MaterialTemplate = value; } }
		public bool drawHeightmap { get; set; } = true;
		public float detailObjectDistance { get; set; } = 80f;
		public float treeDistance { get; set; } = 5000f;

		public static Terrain activeTerrain {
			get {
				foreach (Terrain t in Object.FindObjectsOfType<Terrain>()) if (t != null && t.isActiveAndEnabled) return t;
				return null;
			}
		}

		public static Terrain[] activeTerrains {
			get {
				List<Terrain> list = new List<Terrain>();
				foreach (Terrain t in Object.FindObjectsOfType<Terrain>()) if (t != null && t.isActiveAndEnabled) list.Add(t);
				return list.ToArray();
			}
		}

		public Vector3 GetPosition() { return transform.position; }

		// The height of the terrain surface at a world position, relative to the terrain's own height.
		public float SampleHeight(Vector3 worldPosition)
		{
			if (m_TerrainData == null) return 0f;
			Vector3 local = worldPosition - transform.position;
			Vector3 size = m_TerrainData.size;
			float u = size.x != 0f ? local.x / size.x : 0f;
			float v = size.z != 0f ? local.z / size.z : 0f;
			return m_TerrainData.GetInterpolatedHeight(u, v);
		}

		public void Flush() { }
		public void ApplyDelayedHeightmapModification() { }
		public void SetNeighbors(Terrain left, Terrain top, Terrain right, Terrain bottom) { }

		public static GameObject CreateTerrainGameObject(TerrainData assignTerrain)
		{
			GameObject go = new GameObject("Terrain");
			Terrain t = go.AddComponent<Terrain>();
			t.terrainData = assignTerrain;
			TerrainCollider c = go.AddComponent<TerrainCollider>();
			c.terrainData = assignTerrain;
			return go;
		}
	}

	public class TerrainCollider : Collider
	{
		[SerializeField] private TerrainData m_TerrainData;

		public TerrainData terrainData { get { return m_TerrainData; } set { m_TerrainData = value; } }

		public override Bounds bounds {
			get {
				if (m_TerrainData == null) return base.bounds;
				Vector3 size = m_TerrainData.size;
				return new Bounds(transform.position + size * 0.5f, size);
			}
		}
	}
}
