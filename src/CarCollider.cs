/*
 * Reports a collision to the game HUD when the car body strikes something solid fast enough during
 * play. Wheel contacts, trigger colliders and fragile packages are ignored.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CarCollider : MonoBehaviour
{
    private const float MIN_VELOCITY_VALUE = 2f;

	// Use this for initialization
	void Start ()
    {
	
	}

    void OnCollisionEnter(Collision collision)
    {
        // Unity still delivers collision messages to a disabled component, so enabled is checked
        // together with the HUD being in the Game state.
        if (enabled && CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Game)
        {
            float value = collision.relativeVelocity.magnitude;
            if (collision.contacts.Length > 0)
            {
                ContactPoint contactPoint = collision.contacts[0];
                // Only the first contact point is checked, and the speed test is strict: a
                // relative speed of exactly 2 or of 1.5 is not reported, while 2.1 is.
                if (contactPoint.thisCollider.tag != "Wheel"
                    && !contactPoint.otherCollider.isTrigger
                    && contactPoint.otherCollider.gameObject.GetComponent<FrailPackage>() == null
                    && value > MIN_VELOCITY_VALUE)
                {
                    CustomUnitySingleton<GameHud>.Instance.onPlayerCollision();
                }
            }
        }
    }
}
