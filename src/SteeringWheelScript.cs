/*
 * A draggable UI wheel. Drag events record the pointer position, Update turns the wheel toward the
 * pointer within plus or minus 180 degrees and eases it back toward centre when released, and
 * value reports the turn as -1 to 1 while held.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class SteeringWheelScript : BaseUIButtonScript, IBeginDragHandler, IDragHandler, IEndDragHandler {

    private const float MAX_ROTATION = 180.0f;

	internal bool isPressed = false;
	public float dampSpeed = 0.88f;

    private float angleDelta;
    private float zRotValue;
    private Vector2 currentTouch;

    public float value
    {
        // Reads 0 whenever released, even while the wheel is still easing back; a turn of +90
        // degrees reads -0.5.
        get { return isPressed ? (-zRotValue / MAX_ROTATION) : 0.0f; }
    }

	private void Start () {	}

    private void OnEnable()
    {
        isPressed = false;
    }

    private void OnDisable()
    {
        isPressed = false;
    }

    private void Update () {
		if(isPressed){
			// Adds the UtilParking.ShortAngleDifDeg result between the target (pointer angle plus
			// grab offset) and the current rotation, so the angle accumulates across frames
			// instead of wrapping.
			zRotValue += UtilParking.ShortAngleDifDeg(angleDelta + CurrentTouchAngle, zRotValue);
			if(zRotValue < -MAX_ROTATION){
				// At a stop, re-takes the grab offset so further dragging continues from the
				// clamped angle instead of jumping.
				angleDelta = transform.eulerAngles.z - CurrentTouchAngle;
				zRotValue = -MAX_ROTATION;
			}else if(zRotValue > MAX_ROTATION){
				angleDelta = transform.eulerAngles.z - CurrentTouchAngle;
				zRotValue = MAX_ROTATION;
			}
		}else{
			// With the default 0.88 each frame keeps 88 percent, so 100 degrees becomes 88 and
			// then about 77.
			zRotValue *= dampSpeed;
		}
        // Under a mirrored parent (negative x scale) the wheel is set to 360 minus the angle.
        Utils.setEulerZ(transform, transform.parent.lossyScale.x < 0 ? 360.0f-zRotValue : zRotValue);
	}

	private float CurrentTouchAngle {
        get { return Mathf.Rad2Deg * Mathf.Atan2(transform.position.y - currentTouch.y, transform.position.x - currentTouch.x); }
	}

    public void OnBeginDrag(PointerEventData eventData)
    {
        isPressed = true;

        currentTouch = eventData.position;
		angleDelta = transform.eulerAngles.z - CurrentTouchAngle;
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
