/*
 * Singleton that holds the level and map objects. It shows the level at a given index and one
 * chosen map, and hides the rest.
 */
using UnityEngine;

public class LevelContainer : CustomUnitySingleton<LevelContainer> {

    public GameObject[] mapObjects;
    public LevelClass[] levelArray;

    /// <summary>
    /// Reads DataManager's normal-level index on every access, so its result does not depend on the
    /// last index passed to setActiveLevel.
    /// </summary>
    public LevelClass currentLevel { get { return levelArray[DataManager.Instance.currentLevelNormal]; } }

    public void setActiveLevel(int levelIndex)
    {
        for (int i = 0; i < levelArray.Length; i++)
        {
            levelArray[i].gameObject.SetActive(i == levelIndex);
        }
    }

    public void setActiveMap(GameObject mapObject)
    {
        foreach (GameObject o in mapObjects)
        {
            o.SetActive(false);
        }
        // The chosen map is activated after the loop, so it ends up active even when it is also in
        // mapObjects.
        mapObject.SetActive(true);
    }
}
