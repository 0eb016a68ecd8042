/*
 * Gives every listed renderer the material at the same index in its own materials array, and
 * switches the spot light on only for index 2.
 */
using UnityEngine;

public class CarSkinMaterial : MonoBehaviour {

    [System.Serializable]
    public class GameObjectMaterial
    {
        public GameObject gameObject;
        public Material[] materials;

        public void setMaterial(int index)
        {
            // Each entry's materials array must have more than index elements, or this line
            // throws.
            gameObject.GetComponent<Renderer>().material = materials[index];
        }
    }

    public GameObjectMaterial[] objects;
    public GameObject spotLight;

	void Start ()
    {
	
	}
	
	void Update () {
	
	}

    public void setMaterial(int index)
    {
        foreach(GameObjectMaterial o in objects)
        {
            o.setMaterial(index);
        }

        spotLight.SetActive(index == 2);
    }
}
