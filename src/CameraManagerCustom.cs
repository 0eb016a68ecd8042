/*
 * Blends between a free camera and a locked camera by flying a third animation camera from the
 * pose of the camera being left toward currentCamera's pose. Setting type starts the move, and
 * FixedUpdate drives it for one second. When the move finishes, it calls one of the two end
 * methods, which leave just one of the free or locked cameras active. The fly-in works only if
 * currentCamera already points at the target camera when the move is under way.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraManagerCustom : CustomUnitySingleton<CameraManagerCustom>
{
	public TouchLookCam touchLookCam;
	public AutoCam autoCam;

	public Transform freeCamera;
	public Transform lockCamera;
	public Camera currentCamera;

	public Transform animCamera;
	internal bool isAnimating = false;

	public enum GameCameraType
	{
		undefined,
		free,
		locked
	}

	/// <summary>
	/// Starting at undefined lets the first assignment switch straight to a camera with no fly-in.
	/// </summary>
	private GameCameraType _type = GameCameraType.undefined;

	public GameCameraType type 
	{ 
		get { 
			return _type; 
		}
		set {
			// Assigning the current value again does nothing, so an animation already running is
			// not restarted.
			if (_type != value) 
			{
				if(_type == GameCameraType.undefined)
				{
					switch (value) {
					case GameCameraType.free:
						cameraAnimationEnd1 ();
						break;
					case GameCameraType.locked:
						cameraAnimationEnd2 ();
						break;
					}
				}
				else
				{
					switch (value) {
					case GameCameraType.free:
						// Example for locked to free: animCamera copies lockCamera's pose,
						// lockCamera is hidden, and the clock starts, so animCamera alone shows
						// the view until the move ends.
						isAnimating = true;
						animCamera.gameObject.SetActive (true);
						startPosition = lockCamera.position;
						animCamera.position = startPosition;
						startRotation = lockCamera.rotation;
						animCamera.rotation = startRotation;
						lockCamera.gameObject.SetActive (false);
						startTime = Time.time;
						break;
					case GameCameraType.locked:
						isAnimating = true;
						animCamera.gameObject.SetActive (true);
						startPosition = freeCamera.position;
						animCamera.transform.position = startPosition;
						startRotation = freeCamera.rotation;
						animCamera.transform.rotation = startRotation;
						freeCamera.gameObject.SetActive (false);
						startTime = Time.time;
						break;
					}
				}

				_type = value; 
			}
		}
 	}

	public float originalDist = 21f;
	float startTime;

	Vector3 startPosition = Vector3.zero;
	Quaternion startRotation = Quaternion.identity;
	public AnimationCurve cameraAnim = AnimationCurve.Linear(0, 0, 1, 1);

	protected override void CustomAwake ()
	{
		
	}

	void FixedUpdate ()
	{
		if (isAnimating) {
			// Dividing by one second means t goes from 0 to 1 over one second; the curve then
			// shapes the blend.
			float t = (Time.time - startTime) / 1f;
			animCamera.position = Vector3.Lerp (startPosition, currentCamera.transform.position, cameraAnim.Evaluate(t));
			animCamera.rotation = Quaternion.Lerp (startRotation, currentCamera.transform.rotation, cameraAnim.Evaluate(t));

			if(t >= 1f)
			{
				isAnimating = false;
				// The end state is chosen by which camera is current: the free end if
				// currentCamera is freeCamera, otherwise the locked end.
				if (currentCamera.transform == freeCamera) 
				{
					cameraAnimationEnd1 ();
				} else {
					cameraAnimationEnd2 ();
				}
			}

		}
	}

	public void cameraAnimationEnd1()
	{
		isAnimating = false;
		animCamera.gameObject.SetActive (false);
		freeCamera.gameObject.SetActive (true);
		lockCamera.gameObject.SetActive (false);
	}

	public void cameraAnimationEnd2()
	{
		isAnimating = false;
		animCamera.gameObject.SetActive (false);
		freeCamera.gameObject.SetActive (false);
		lockCamera.gameObject.SetActive (true);
	}

	public void zoomIn()
	{

	}

	public void zoomOut()
	{

	}
}
