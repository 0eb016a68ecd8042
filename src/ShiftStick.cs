/*
 * Flips a shift state on each press-down and mirrors it to the animator's "Up" bool; the state
 * starts as true.
 */
using UnityEngine;

public class ShiftStick : MonoBehaviour {
    public Animator animatorObject;

    public bool value = true;

	void Start () {
	}

    void OnPress(bool isDown) {
        if (isDown) {
            value = !value;
            animatorObject.SetBool("Up", value);
        }
    }
}
