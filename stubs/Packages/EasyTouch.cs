// Stand-in for the Easy Touch Controls package: the on-screen joystick's settings the game changes (ETCJoystick).
using System;
using UnityEngine;

[Serializable]
public class ETCAxis
{
	public float speed = 1f;
}

public class ETCJoystick : MonoBehaviour
{
	public bool visible = true;
	public ETCAxis axisX = new ETCAxis();
	public ETCAxis axisY = new ETCAxis();
}
