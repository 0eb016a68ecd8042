/*
 * A Graphic whose Start and UpdateMaterial overrides are empty, adding only a cursor flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonCollider : Graphic
{
    public bool showHandCursor = false;

    protected override void Start()
    {
    }

    protected override void UpdateMaterial()
    {
    }
}
