/*
 * Empty component type that adds no fields or logic.
 */
using UnityEngine;

public class PausePanel : MonoBehaviour {
}
