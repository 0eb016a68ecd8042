/*
 * Applies the GameController engine flag to the player car while the HUD is in Init or Game.
 * Starting the engine sets full forward input, shows the exhaust particles, removes the rigidbody
 * constraints and enables the aerodynamic effect. Stopping it sends reverse input and hides the
 * particles. isEngineOn records the last state applied, so each change runs its work only once.
 * Enabling the object picks the current skin and resets its physics, and disabling it freezes X
 * and Z position.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerCar : CustomUnitySingleton<PlayerCar>
{
    public CarSkinElement[] cars;
    public GameObject[] engineParticles;

    public GameObject FWheel;
    public GameObject BLWheel;
    public GameObject BRWheel;
    protected Animator FAnimator;
    protected Animator BLAnimator;
    protected Animator BRAnimator;
    public bool animBool;

    internal CarSkinElement currentSkin;
    internal bool isEngineOn;

    void OnEnable()
    {
        GetComponent<Rigidbody>().velocity = Vector3.zero;

        isEngineOn = false;

        animBool = false;

        // As in CarSkinContainer, DataManager's current car index selects the single active skin,
        // and an index out of range throws.
        currentSkin = cars[DataManager.Instance.currentCar];
        for (int i = 0; i < cars.Length; i++)
        {
            cars[i].gameObject.SetActive(i == DataManager.Instance.currentCar);
        }

        resetPosRot();
    }

    public void resetPosRot()
    {
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().inertiaTensorRotation = Quaternion.identity;
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Rigidbody>().isKinematic = false;

        // The aerodynamic effect stays at zero until Update sees the engine start and raises it to
        // 0.02.
        GetComponent<AeroplaneController>().m_AerodynamicEffect = 0;
    }

    private System.Collections.IEnumerator resetAngularIEnum(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
    }

    public void resetAngular()
    {
        // Angular velocity is zeroed 0.2 seconds after this call, not at once, so any spin built
        // up in that time is also cleared.
        StartCoroutine(resetAngularIEnum(0.2f));
    }

    void OnDisable()
    {
        animRewind();

        // Only X and Z position stay frozen while the car is disabled; Update removes all
        // constraints when the engine starts.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
    }

    public void engineParticlesOff()
    {
        foreach (GameObject o in engineParticles)
        {
            // A size of 0 hides the particles without removing the emitters, and engineParticlesOn
            // sets both sizes back to 1.
            o.gameObject.GetComponent<EllipsoidParticleEmitter>().minSize = 0f;
            o.gameObject.GetComponent<EllipsoidParticleEmitter>().maxSize = 0f;
        }
    }

    public void engineParticlesOn()
    {
        foreach (GameObject o in engineParticles)
        {
            o.gameObject.GetComponent<EllipsoidParticleEmitter>().minSize = 1f;
            o.gameObject.GetComponent<EllipsoidParticleEmitter>().maxSize = 1f;
        }
    }

    public void animRewind()
    {
    }

    public void StartTrainAnim()
    {
        if (!animBool)
        {
        }
    }


    void Update()
    {
        if (CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Game
            || CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Init)
        {
            // This runs once for each change from off to on, because isEngineOn blocks repeats
            // until the engine-off branch clears it.
            if (CustomUnitySingleton<GameController>.Instance.engineOn && !isEngineOn)
            {
                isEngineOn = true;

                GetComponent<AeroplaneController>().m_DragIncreaseFactor = 0.0008f;
                // The full positive Vertical input stays set until the engine-off branch writes
                // -1.
                CrossPlatformInputManager.SetAxis("Vertical", 1);
                engineParticlesOn();
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

                GetComponent<AeroplaneController>().m_AerodynamicEffect = 0.02f;
            }
        }


        // Either the flag turning off or the HUD leaving Init and Game counts as a stop. For
        // example, engineOn still true while the HUD is in any other state stops the engine here.
        if (!CustomUnitySingleton<GameController>.Instance.engineOn
            || (CustomUnitySingleton<GameHud>.Instance.currentState != GameHud.ParkingState.Game && CustomUnitySingleton<GameHud>.Instance.currentState != GameHud.ParkingState.Init))
        {
            if (isEngineOn)
            {
                isEngineOn = false;
                // Only the input and the particles are reset here; constraints and drag keep their
                // running values, and resetPosRot clears the aerodynamic effect.
                CrossPlatformInputManager.SetAxis("Vertical", -1f);
                engineParticlesOff();
            }
        }
    }
}
