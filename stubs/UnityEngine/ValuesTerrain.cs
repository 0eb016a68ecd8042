// Stand-in for the Unity engine: Terrain and TerrainData (the height map and splat maps are stored arrays).
namespace UnityEngine
{
	// Heights are indexed [y, x]; splat weights [y, x, layer].
	public class TerrainData : Object
	{
		private float[,] m_Heights = new float[33, 33];
		private float[,,] m_Alphamaps = new float[16, 16, 1];

		public int heightmapWidth { get { return m_Heights.GetLength(1); } }
		public int heightmapHeight { get { return m_Heights.GetLength(0); } }
		public int alphamapWidth { get { return m_Alphamaps.GetLength(1); } }
		public int alphamapHeight { get { return m_Alphamaps.GetLength(0); } }

		public float[,] GetHeights(int xBase, int yBase, int width, int height)
		{
			float[,] result = new float[height, width];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
					result[y, x] = m_Heights[yBase + y, xBase + x];
			return result;
		}

		public void SetHeights(int xBase, int yBase, float[,] heights)
		{
			for (int y = 0; y < heights.GetLength(0); y++)
				for (int x = 0; x < heights.GetLength(1); x++)
					m_Heights[yBase + y, xBase + x] = Mathf.Clamp01(heights[y, x]);
		}

		public float[,,] GetAlphamaps(int x, int y, int width, int height)
		{
			int layers = m_Alphamaps.GetLength(2);
			float[,,] result = new float[height, width, layers];
			for (int j = 0; j < height; j++)
				for (int i = 0; i < width; i++)
					for (int l = 0; l < layers; l++)
						result[j, i, l] = m_Alphamaps[y + j, x + i, l];
			return result;
		}

		public void SetAlphamaps(int x, int y, float[,,] map)
		{
			for (int j = 0; j < map.GetLength(0); j++)
				for (int i = 0; i < map.GetLength(1); i++)
					for (int l = 0; l < map.GetLength(2); l++)
						m_Alphamaps[y + j, x + i, l] = map[j, i, l];
		}
	}

	public class Terrain : Behaviour
	{
		[SerializeField] private TerrainData m_TerrainData;

		public TerrainData terrainData { get { return m_TerrainData; } set { m_TerrainData = value; } }
	}
}
