// Stand-in for the Easy Touch Controls package: the on-screen joystick's settings the game changes (ETCJoystick).
using System;
using UnityEngine;

/// <summary>One joystick axis.</summary>
[Serializable]
public class ETCAxis
{
	public float speed = 1f;
}

/// <summary>An on-screen joystick: whether it shows, and its two axes.</summary>
public class ETCJoystick : MonoBehaviour
{
	public bool visible = true;
	public ETCAxis axisX = new ETCAxis();
	public ETCAxis axisY = new ETCAxis();
}
