/*
 * Empty behaviour whose only member is an explicit parameterless constructor.
 */
using UnityEngine;

public class PoliceCar : MonoBehaviour
{
    public PoliceCar() { }
}
