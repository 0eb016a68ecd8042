/*
 * Raises a leaving-area alarm: while a collider tagged "plane" is inside this trigger, a warning
 * image shows and the alert clip plays each second. The alarm stops when that collider exits or
 * when the component is disabled.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class LeavingAreaAlert : MonoBehaviour
{

    public AudioClip alertSound;
    public GameObject alertImage;

    void Awake()
    {
        

    }

    // Update is called once per frame
    void Update()
    {


    }

    void OnEnable()
    {
        // The invoke name must match alarmOn exactly, or the repeat keeps running.
        CancelInvoke("alarmOn");
        alertImage.SetActive(false);
    }

    void OnDisable()
    {
        CancelInvoke("alarmOn");
        alertImage.SetActive(false);
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "plane")
        {
            // Entry is ignored while the AudioSource reports that it is playing.
            if (GetComponent<AudioSource>().isPlaying)
                return;

            alertImage.SetActive(true);
            // Zero delay plays the first beep at once, then every 1 second.
            InvokeRepeating("alarmOn", 0.0f, 1f);

        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag == "plane")
        {
            CancelInvoke("alarmOn");
            alertImage.SetActive(false);

        }
    }

    public void alarmOn()
    {
        GetComponent<AudioSource>().PlayOneShot(alertSound);
    }

}
