// Stand-in for the Edy's Vehicle Physics package (EVP): its vehicle camera controller, which the game only references.
using UnityEngine;

namespace EVP
{
	public class VehicleCameraController : MonoBehaviour
	{
	}
}
