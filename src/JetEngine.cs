/*
 * Turns the jet's particle effect on or off by setting the EllipsoidParticleEmitter on this
 * GameObject to particle size 1 or 0. Start first copies the emitter's original sizes into maxSize
 * and minSize.
 */
using UnityEngine;
public class JetEngine : MonoBehaviour
{

    public float maxParam;

    public float minParam;
    public float maxSize;

    public float minSize;

    float timeParam = 2f;
    public float speed = 3f;
    // Start is called before the first frame update
    void Start()
    {
        // The emitter must be on this same GameObject, or these lookups fail at startup.
        maxSize = gameObject.GetComponent<EllipsoidParticleEmitter>().maxSize;
        minSize = gameObject.GetComponent<EllipsoidParticleEmitter>().minSize;
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void particlesOn()
    {
        gameObject.GetComponent<EllipsoidParticleEmitter>().maxSize = 1f;
        gameObject.GetComponent<EllipsoidParticleEmitter>().minSize = 1f;
    }

    public void particlesOff()
    {
        gameObject.GetComponent<EllipsoidParticleEmitter>().maxSize = 0f;
        gameObject.GetComponent<EllipsoidParticleEmitter>().minSize = 0f;
    }
}
