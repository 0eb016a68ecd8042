using UnityEngine;

public class CarSkinElement : MonoBehaviour
{
    private GameObject _brakeLights;
    private GameObject _reverseLights;
    private Transform _centerOfMass;

    public GameObject brakeLights { get { return _brakeLights; } }
    public GameObject reverseLights { get { return _reverseLights; } }
    public Transform centerOfMass { get { return _centerOfMass; } }

    void Awake () 
    {
        // transform.Find returns null when no direct child is named CoM, BrakeLights or
        // ReverseLights, so callers must allow for that.
        _centerOfMass = transform.Find("CoM");
        Transform lights = transform.Find("BrakeLights");
        _brakeLights = lights != null ? lights.gameObject : null;
        lights = transform.Find("ReverseLights");
        _reverseLights = lights != null ? lights.gameObject : null;
	}
}
