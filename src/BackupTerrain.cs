/*
 * Snapshots the terrain's full heightmap and alphamaps in Awake and writes them back when the
 * component is disabled, and on quit inside the editor. Any height or paint changes made to the
 * terrain data after Awake are undone that way.
 */
using UnityEngine;

public class BackupTerrain : MonoBehaviour
{

	public int drawEdge = 2;
	public int fadeEdge = 2;
	public int defaultTextureIndex = 0;
	public int paintTextureIndex = 0;

	private float[,,] alphaMapBackup;
	private float[,] heightMapBackup;

	private int xResolution;
	private int zResolution;
	internal int alphaMapWidth;
	internal int alphaMapHeight;

	private Terrain _terrain;
	public Terrain terrain
	{
		// Looks up the Terrain once and caches it for later calls.
		get { return _terrain = _terrain != null ? _terrain : GetComponent<Terrain> (); }
	}

	// Use this for initialization
	protected void Awake ()
	{
		xResolution = terrain.terrainData.heightmapWidth;
		zResolution = terrain.terrainData.heightmapHeight;
		alphaMapWidth = terrain.terrainData.alphamapWidth;
		alphaMapHeight = terrain.terrainData.alphamapHeight;

		heightMapBackup = terrain.terrainData.GetHeights (0, 0, xResolution, zResolution);
		alphaMapBackup = terrain.terrainData.GetAlphamaps (0, 0, alphaMapWidth, alphaMapHeight);
	}

	/// <summary>
	/// Unity also calls Reset when the component is added or reset in the editor, before any backup
	/// exists, so each write is guarded by a null check.
	/// </summary>
	protected void Reset ()
	{
		if (terrain != null && terrain.terrainData != null) {
			if (heightMapBackup != null) {
				terrain.terrainData.SetHeights (0, 0, heightMapBackup);
			}
			
			if (alphaMapBackup != null) {
				terrain.terrainData.SetAlphamaps (0, 0, alphaMapBackup);
			}
		}
	}

	protected void OnApplicationQuit ()
	{
		if (Application.isEditor) {
			Reset ();
		}
	}

	protected void OnDisable ()
	{
		Reset ();
	}
}
