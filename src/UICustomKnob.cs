/*
 * A draggable rotary knob. Dragging turns knobObject toward the pointer, between 0 and a full turn
 * (negative degrees when clockwise), and value maps that rotation onto 0 to 1. Each frame Update
 * writes the angle to the knob and fills an optional circular image to match. Awake sets the
 * limits and applies startValue unless value was already assigned.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class UICustomKnob : BaseUIButtonScript, IBeginDragHandler, IDragHandler, IEndDragHandler {

	private const float MAX_ROTATION = 360.0f;

    private bool isValueAlreadySet = false;
    [Range(0.0f ,1.0f)]
	public float startValue = 0.0f;

    public Transform knobObject;
    public Image circularBar;
    public bool cwRotation = true;

    private bool isPressed = false;
	private float angleDelta;
	private float zRotValue;
	private Vector2 currentTouch;
    private float lowLimit;
    private float upLimit; 
    
    public float value {
        // With cwRotation upLimit is -360, so a rotation of -90 gives (-90 - 0) / (-360 - 0) =
        // 0.25.
        get { return (zRotValue - lowLimit) / (upLimit - lowLimit); }
        set {
            isValueAlreadySet = true;
            // Input is clamped, so 1.5 becomes 1, the full-turn limit.
            zRotValue = lowLimit + (upLimit - lowLimit) * Mathf.Clamp01(value);
        }
    }

    void Awake()
    {
        lowLimit = 0.0f;
        // Clockwise turns are negative z angles, so the upper limit flips sign.
        upLimit = cwRotation ? -MAX_ROTATION : MAX_ROTATION;

        if (!isValueAlreadySet)
        {
            value = startValue;
        }

        if (circularBar != null) {
            circularBar.type = UnityEngine.UI.Image.Type.Filled;
            circularBar.fillClockwise = cwRotation;
        }
    }

	void Update () {
		if(isPressed){
			zRotValue += UtilParking.ShortAngleDifDeg(angleDelta + CurrentTouchAngle, zRotValue);
            // The stop test depends on direction: when clockwise, any positive angle has passed
            // the zero stop.
            if ((zRotValue < lowLimit && !cwRotation) || (zRotValue > lowLimit && cwRotation))
            {
				// Re-takes the grab offset at a stop so further dragging continues from the
				// clamped angle.
				angleDelta = knobObject.eulerAngles.z - CurrentTouchAngle;
				zRotValue = lowLimit;
            }
            else if ((zRotValue > upLimit && !cwRotation) || (zRotValue < upLimit && cwRotation))
            {
				angleDelta = knobObject.eulerAngles.z - CurrentTouchAngle;
				zRotValue = upLimit;
			}			
		}
		// Writes the angle every frame, pressed or not, keeping the knob's x and y rotation.
		knobObject.eulerAngles = new Vector3 (knobObject.eulerAngles.x, knobObject.eulerAngles.y, zRotValue);
        
        if(circularBar != null)
            circularBar.fillAmount = value;
	}

	private float CurrentTouchAngle {
		get { return Mathf.Rad2Deg * Mathf.Atan2(knobObject.position.y - currentTouch.y, knobObject.position.x - currentTouch.x); }
	}

    public void OnBeginDrag(PointerEventData eventData)
    {
        isPressed = true;
        
        currentTouch = eventData.position;
		// The offset between the knob angle and the pointer angle keeps the knob from snapping to
		// the pointer on grab.
		angleDelta = knobObject.eulerAngles.z - CurrentTouchAngle;
    }

    public void OnDrag(PointerEventData eventData)
    {
        currentTouch = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isPressed = false;
    }
}
