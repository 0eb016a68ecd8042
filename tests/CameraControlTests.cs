/*
 * Drives camera, steering and HUD control components through the Play and Host helpers and asserts
 * on their visible results. Each test starts from Play.Empty or Play.ToGame, builds GameObjects by
 * hand, then advances time with Host.Step or Host.Wait before checking. Steps and waits decide
 * when Update-driven effects become visible, so moving or dropping one changes what the asserts
 * see. Pointer input is faked with PointerEventData values made by At.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class CameraControlTests
{
	/// <summary>
	/// The event system argument is null, so only the position carries meaning for the handlers
	/// that receive it.
	/// </summary>
	static PointerEventData At(float x, float y)
	{
		return new PointerEventData(null) { position = new Vector2(x, y) };
	}

	/// <summary>
	/// The lock camera sits 10 units along x, so halfway through the blend the animation camera is
	/// expected near x 5. That puts the blend at roughly one second, finished before the 1.1 s
	/// total wait ends.
	/// </summary>
	[Fact]
	public void CameraManagerSnapsToTheFirstCameraThenBlendsOverASecond()
	{
		Play.Empty();
		CameraManagerCustom cameras = Play.Make<CameraManagerCustom>();
		cameras.freeCamera = Play.Make<Camera>("Free").transform;
		cameras.lockCamera = Play.Make<Camera>("Lock").transform;
		cameras.animCamera = new GameObject("Anim").transform;
		cameras.lockCamera.position = new Vector3(10, 0, 0);
		cameras.type = CameraManagerCustom.GameCameraType.free;
		Assert.True(cameras.freeCamera.gameObject.activeSelf);
		Assert.False(cameras.lockCamera.gameObject.activeSelf);
		Assert.False(cameras.animCamera.gameObject.activeSelf);

		cameras.currentCamera = cameras.lockCamera.GetComponent<Camera>();
		// Changing type turns on the animation camera and hides the free one at once; the locked
		// camera only takes over after the blend.
		cameras.type = CameraManagerCustom.GameCameraType.locked;
		Assert.True(cameras.animCamera.gameObject.activeSelf);
		Assert.False(cameras.freeCamera.gameObject.activeSelf);
		Host.Wait(0.5f);
		Assert.InRange(cameras.animCamera.position.x, 4.5f, 5.5f);
		Host.Wait(0.6f);
		Assert.True(cameras.lockCamera.gameObject.activeSelf);
		Assert.False(cameras.animCamera.gameObject.activeSelf);
	}

	/// <summary>
	/// The camera starts at local height 5. move(30, -2) gives a yaw of 30° and a height of 5 -
	/// (-2) = 7. move(0, -5) would reach 12, but the limit of 8 holds it there. The last assert
	/// checks that the camera still looks at the pivot.
	/// </summary>
	[Fact]
	public void RotateCameraTurnsThePivotAndKeepsTheHeightInItsLimits()
	{
		Play.Empty();
		GameObject pivot = new GameObject("Pivot");
		Transform cam = new GameObject("Cam").transform;
		cam.SetParent(pivot.transform);
		cam.localPosition = new Vector3(0, 5, -10);
		RotateCamera rotate = pivot.AddComponent<RotateCamera>();
		rotate.cam = cam;
		rotate.camYLimit = new Vector2(2, 8);
		// One step is taken before move, so the component has run its start-up with cam and
		// camYLimit already set.
		Host.Step();
		rotate.move(30, -2);
		Assert.Equal(30, pivot.transform.eulerAngles.y, 2);
		Assert.Equal(7, cam.localPosition.y, 3);
		rotate.move(0, -5);
		Assert.Equal(8, cam.localPosition.y, 3);
		Assert.InRange(Vector3.Angle(cam.forward, pivot.transform.position - cam.position), 0, 0.1f);
	}

	/// <summary>
	/// AmbientLight sets RenderSettings on every step, so the skybox overwritten with "Other" is
	/// back to skyMat after the next step.
	/// </summary>
	[Fact]
	public void AmbientLightAndFlaresFollowTheirSettings()
	{
		Play.Empty();
		AmbientLight light = Play.Make<AmbientLight>();
		light.ambient = Color.red;
		light.skyMat = Play.Blank("Sky");
		Host.Step();
		Assert.Equal(Color.red, RenderSettings.ambientLight);
		RenderSettings.skybox = Play.Blank("Other");
		Host.Step();
		Assert.Same(light.skyMat, RenderSettings.skybox);

		// The camera is tagged MainCamera so that it can be found as the main camera; the flare
		// sits 10 units ahead of it along z.
		Play.Make<Camera>("Main").gameObject.tag = "MainCamera";
		LensFlare flare = Play.Make<LensFlare>("Flare");
		flare.transform.position = new Vector3(0, 0, 10);
		DimFlares dim = flare.gameObject.AddComponent<DimFlares>();
		Host.Step(2);
		Assert.Equal(0.35f, flare.brightness, 3);
		// With the angle check on, the flare in its default rotation dims to 0. Turned 180° about
		// y, it is back at its plain brightness of 0.35.
		dim.compareCameraAngle = true;
		Host.Step();
		Assert.Equal(0f, flare.brightness, 3);
		flare.transform.rotation = Quaternion.Euler(0, 180, 0);
		Host.Step();
		Assert.Equal(0.35f, flare.brightness, 3);
	}

	/// <summary>
	/// The wheel is at the origin, so pointer positions are read as directions from its centre.
	/// Going from (100, 0) to (0, 100) is a 90° counter-clockwise turn, read as -0.5, which maps
	/// half a turn to -1. The drag to (-100, -1) goes just past 180° and is held at -1. On release
	/// the value drops to 0 at once while the angle eases back by a factor of 0.88 per step. After
	/// ten steps that is 180 × 0.88^10 ≈ 50.1°.
	/// </summary>
	[Fact]
	public void SteeringWheelFollowsTheDragUpToHalfATurnAndEasesBack()
	{
		Play.Empty();
		GameObject parent = new GameObject("WheelParent");
		SteeringWheelScript wheel = new GameObject("Wheel").AddComponent<SteeringWheelScript>();
		wheel.transform.SetParent(parent.transform);
		Host.Step();
		wheel.OnBeginDrag(At(100, 0));
		wheel.OnDrag(At(0, 100));
		Host.Step();
		Assert.Equal(-0.5f, wheel.value, 2);
		wheel.OnDrag(At(-100, -1));
		Host.Step();
		Assert.Equal(-1f, wheel.value, 2);
		wheel.OnEndDrag(At(-100, -1));
		Assert.Equal(0f, wheel.value);
		Host.Step(10);
		Assert.Equal(180 * (float)System.Math.Pow(0.88, 10), wheel.transform.localEulerAngles.z, 1);
	}

	[Fact]
	public void KnobMapsOneTurnToItsValueOnItsCircularBar()
	{
		Play.Empty();
		UICustomKnob knob = null;
		Image bar = null;
		// The fields are set inside Host.Build, and the filled bar type is checked without a step,
		// so the knob's set-up has run by the time Build returns.
		Host.Build(() =>
		{
			knob = Play.Make<UICustomKnob>("Knob");
			knob.knobObject = knob.transform;
			bar = Play.Make<Image>("Bar");
			knob.circularBar = bar;
		});
		Assert.Equal(Image.Type.Filled, bar.type);
		Assert.True(bar.fillClockwise);
		// A value of 0.25 fills a quarter of the bar and turns the knob 90° clockwise, which reads
		// as 270° on z. A value of 3 is clamped to 1.
		knob.value = 0.25f;
		Host.Step();
		Assert.Equal(0.25f, bar.fillAmount, 3);
		Assert.Equal(270, knob.transform.eulerAngles.z, 1);
		knob.value = 3;
		Assert.Equal(1f, knob.value);
	}

	[Fact]
	public void ShiftStickAndSirenFlipOnTheirMessages()
	{
		Play.Empty();
		ShiftStick shift = Play.Make<ShiftStick>();
		shift.animatorObject = shift.gameObject.AddComponent<Animator>();
		// A press followed by a release leaves the stick down, with both the value and the
		// animator's "Up" flag false.
		shift.SendMessage("OnPress", true);
		shift.SendMessage("OnPress", false);
		Assert.False(shift.value);
		Assert.False(shift.animatorObject.GetBool("Up"));

		SirenAndLights siren = Play.Make<SirenAndLights>();
		siren.sirenAudioSource = siren.gameObject.AddComponent<AudioSource>();
		siren.sirenAudioSource.clip = new AudioClip();
		siren.SirenLights = new GameObject("Lights");
		// The first click starts the looping siren and shows the lights; the second stops both.
		siren.SendMessage("OnClick");
		Assert.True(siren.sirenAudioSource.isPlaying && siren.sirenAudioSource.loop && siren.SirenLights.activeSelf);
		siren.SendMessage("OnClick");
		Assert.False(siren.sirenAudioSource.isPlaying || siren.SirenLights.activeSelf);
	}

	[Fact]
	public void JoysticksSteerOnlyWhileTheAircraftHasDrag()
	{
		// With the aircraft's default drag, the first joystick has axis speeds of 100 and 65.
		// Dropping the drag to 0.01 zeroes both on the next step.
		Play.ToGame();
		ETCJoystick joystick = GameController.Instance.joysticks[0].GetComponent<ETCJoystick>();
		Assert.True(joystick.visible);
		Host.Step();
		Assert.Equal((100f, 65f), (joystick.axisX.speed, joystick.axisY.speed));
		PlayerCar.Instance.GetComponent<Rigidbody>().drag = 0.01f;
		Host.Step();
		Assert.Equal((0f, 0f), (joystick.axisX.speed, joystick.axisY.speed));
	}
}
