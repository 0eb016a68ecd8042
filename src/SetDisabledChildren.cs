/*
 * Deactivates the listed objects through Utils.SetActive when this component wakes.
 */
using UnityEngine;

public class SetDisabledChildren : MonoBehaviour {
    public GameObject[] childrenGameObjects;

    private void Awake()
    {
        Utils.SetActive(childrenGameObjects, false);
    }
}
