/*
 * Tags a spot as a checkpoint or a parking place and switches its look between focused and
 * disabled.
 */
using UnityEngine;

public class ParkingSpot : MonoBehaviour {

    public enum ParkingSpotType {CheckPoint,ParkingPlace};
    public ParkingSpotType type;
    public GameObject focusGameObject;
    public GameObject disabledGameObject;

    public void setFocus(bool value)
    {
        // Every call restores alpha to 1 and activates the spot, whichever of the two looks is
        // chosen.
        GetComponent<AlphaCollector>().alpha = 1f;
        gameObject.SetActive(true);
        focusGameObject.SetActive(value);
        disabledGameObject.SetActive(!value);
    }
}
