/*
 * Marks a package as broken the first time it hits anything other than another package or part of
 * a car skin. If that happens during play, it asks the HUD to show the fail panel with code 3.
 */
using UnityEngine;

public class FrailPackage : MonoBehaviour
{
    private bool destroyed;
    
    /// <summary>
    /// Enabling the object again clears the flag, so a reused package can break again.
    /// </summary>
    void OnEnable()
    {
        destroyed = false;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (!destroyed)
        {
            ContactPoint contact = collision.contacts[0];
            if (contact.otherCollider.gameObject.GetComponent<FrailPackage>() == null
                            && contact.otherCollider.gameObject.GetComponentInParent<CarSkinElement>() == null)
            {
                if (CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Game)
                {
                    CustomUnitySingleton<GameHud>.Instance.setContinueFailPanel(3);
                }
                // The flag is set even outside the Game state, so an early hit still stops any
                // later hit from reaching the HUD.
                destroyed = true;
            }
        }
    }
}
