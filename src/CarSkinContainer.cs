/*
 * On Awake, shows only the skin whose index is DataManager's current car, hides the others, and
 * stores that skin in currentSkin.
 */
using UnityEngine;

public class CarSkinContainer : MonoBehaviour {

    public CarSkinElement[] cars;
    internal CarSkinElement currentSkin;

    void Awake () 
    {
        // An index outside the cars array throws here, before any skin is switched on or off.
        currentSkin = cars[DataManager.Instance.currentCar];
        for (int i = 0; i < cars.Length; i++)
        {
            if (i == DataManager.Instance.currentCar)
            {
                cars[i].gameObject.SetActive(true);
            }
            else
            {
                cars[i].gameObject.SetActive(false);
            }
        }
	}
	
	void Start () {
	
	}

}
