/*
 * Exercises the visual and gameplay helper components: lights, shadows, skins, containers,
 * aircraft parts, counters, alerts, self-righting and terrain backup. Most tests fill component
 * fields inside Host.Build and then expect the set-up results straight away. Timed behaviour is
 * checked by stepping or waiting the host clock, and the expected values follow from how long the
 * clock has run. Some tests rely on Play.ToGame to load a level with the player's aircraft.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests
{
	[Fact]
	public void PoliceLightsAndCircleFollowTheirCurves()
	{
		Play.Empty();
		PoliceLights lights = Play.Make<PoliceLights>();
		// Both curves rise linearly from 0 to 1 over 2 seconds, so after 30 steps each is part way
		// up. The red and blue brightnesses are expected to sum to 1, with red strictly between.
		lights.LightCurve = AnimationCurve.Linear(0, 0, 2, 1);
		lights.redFlare = Play.Make<LensFlare>("Red");
		lights.blueFlare = Play.Make<LensFlare>("Blue");
		PoliceCircle circle = Play.Make<PoliceCircle>();
		circle.gameObject.AddComponent<MeshRenderer>().sharedMaterial = Play.Blank("Circle");
		circle.animCurve = AnimationCurve.Linear(0, 0, 2, 1);
		Host.Step(30);
		Assert.Equal(1f, lights.redFlare.brightness + lights.blueFlare.brightness, 4);
		Assert.InRange(lights.redFlare.brightness, 0.01f, 0.99f);
		// The circle's x scale is divided by 4 to give its growth fraction; its alpha is expected
		// to fall as 1 minus that fraction.
		float grown = circle.transform.localScale.x / 4;
		Assert.InRange(grown, 0.01f, 0.99f);
		Assert.Equal(1 - grown, circle.GetComponent<Renderer>().material.color.a, 2);
	}

	[Fact]
	public void ShadowsFollowOnlyTheParentsYaw()
	{
		Play.Empty();
		Transform parent = new GameObject("Car").transform;
		// The parent has pitch 20, yaw 40 and roll 10. Both shadows keep only the yaw of 40. The
		// blob shadow also points straight down, with an x angle of 90.
		parent.rotation = Quaternion.Euler(20, 40, 10);
		CarShadow shadow = Play.Make<CarShadow>();
		shadow.transform.SetParent(parent);
		BlobShadow blob = null;
		Host.Build(() =>
		{
			blob = Play.Make<BlobShadow>();
			blob.gameObject.AddComponent<Projector>();
			blob.transform.SetParent(parent);
		});
		Host.Step(2);
		Assert.InRange(Vector3.Distance(new Vector3(0, 40, 0), shadow.transform.eulerAngles), 0, 0.1f);
		Assert.InRange(Vector3.Distance(new Vector3(90, 40, 0), blob.transform.eulerAngles), 0, 0.1f);
	}

	[Fact]
	public void SkinsShowTheChosenCarAndItsMaterials()
	{
		Play.Empty();
		// currentCar is 1, so only the second of the three skins is shown and set as current. Its
		// centre of mass and light objects are picked up from the children of the same names.
		Play.Make<DataManager>().currentCar = 1;
		CarSkinContainer container = null;
		Host.Build(() =>
		{
			container = Play.Make<CarSkinContainer>();
			container.cars = new CarSkinElement[3];
			for (int i = 0; i < 3; i++)
			{
				container.cars[i] = Play.Make<CarSkinElement>("Skin" + i);
				container.cars[i].transform.SetParent(container.transform);
				new GameObject("CoM").transform.SetParent(container.cars[i].transform);
				new GameObject("BrakeLights").transform.SetParent(container.cars[i].transform);
				new GameObject("ReverseLights").transform.SetParent(container.cars[i].transform);
			}
		});
		Assert.Same(container.cars[1], container.currentSkin);
		Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(container.cars, c => c.gameObject.activeSelf));
		Assert.Equal("CoM", container.cars[1].centerOfMass.name);
		Assert.Equal(("BrakeLights", "ReverseLights"), (container.cars[1].brakeLights.name, container.cars[1].reverseLights.name));

		CarSkinMaterial skin = Play.Make<CarSkinMaterial>();
		Material[] materials = { Play.Blank("A"), Play.Blank("B"), Play.Blank("C") };
		GameObject body = new GameObject("Body");
		body.AddComponent<MeshRenderer>();
		skin.objects = new[] { new CarSkinMaterial.GameObjectMaterial { gameObject = body, materials = materials } };
		skin.spotLight = new GameObject("Spot");
		// Index 2 puts materials[2] on the body's renderer and turns the spot light on; index 0
		// turns it off.
		skin.setMaterial(2);
		Assert.Same(materials[2], body.GetComponent<Renderer>().material);
		Assert.True(skin.spotLight.activeSelf);
		skin.setMaterial(0);
		Assert.False(skin.spotLight.activeSelf);

		RandomTexture random = null;
		Host.Build(() =>
		{
			random = Play.Make<RandomTexture>();
			random.materials = materials;
			random.meshes = new Renderer[] { random.gameObject.AddComponent<MeshRenderer>() };
		});
		// RandomTexture is only required to have put one of the given materials on the mesh, not a
		// particular one.
		Assert.Contains(random.meshes[0].sharedMaterial, materials);
	}

	[Fact]
	public void PoliceCarContainerListsItsCarsAndReactivatesItsChildren()
	{
		Play.Empty();
		PoliceCarContainer container = null;
		Host.Build(() =>
		{
			container = Play.Make<PoliceCarContainer>();
			Play.Make<PoliceCar>("A").transform.SetParent(container.transform);
			Play.Make<PoliceCar>("B").transform.SetParent(container.transform);
			new GameObject("Cone").transform.SetParent(container.transform);
		});
		// Only the two PoliceCar children are listed; the plain "Cone" child is left out. A child
		// disabled by hand is active again once the container is disabled and re-enabled.
		Assert.Equal(2, container.policeCars.Count);
		container.transform.GetChild(2).gameObject.SetActive(false);
		container.gameObject.SetActive(false);
		container.gameObject.SetActive(true);
		Assert.True(container.transform.GetChild(2).gameObject.activeSelf);
	}

	[Fact]
	public void AircraftPartsEngineAngularResetAndArrow()
	{
		Play.ToGame();
		PlayerCar car = PlayerCar.Instance;
		// The first engine particle object of the player aircraft carries the jet engine.
		// Switching particles on sets the emitter's minimum size to 1; switching them off sets its
		// maximum size to 0.
		JetEngine jet = car.engineParticles[0].GetComponent<JetEngine>();
		jet.particlesOn();
		Assert.Equal(1f, jet.GetComponent<EllipsoidParticleEmitter>().minSize);
		jet.particlesOff();
		Assert.Equal(0f, jet.GetComponent<EllipsoidParticleEmitter>().maxSize);

		Rigidbody body = car.GetComponent<Rigidbody>();
		body.angularVelocity = Vector3.one;
		// The angular velocity is still intact after 0.1 s and cleared by 0.25 s, so the reset
		// waits between those two times.
		car.resetAngular();
		Host.Wait(0.1f);
		Assert.Equal(Vector3.one, body.angularVelocity);
		Host.Wait(0.15f);
		Assert.Equal(Vector3.zero, body.angularVelocity);

		Host.Step(2);
		// The cloned arrow floats 9 units above the aircraft. It is hidden once the aircraft is
		// within 1 unit of the current spot.
		GameObject arrow = Host.Find("ArrowTemplate(Clone)");
		Assert.Equal(car.transform.position + new Vector3(0, 9, 0), arrow.transform.position);
		car.transform.position = LevelContainer.Instance.currentLevel.currentSpot.transform.position + new Vector3(1, 0, 0);
		Host.Step();
		Assert.False(arrow.activeSelf);
	}

	[Fact]
	public void FpsCounterShowsTheRateInItsColour()
	{
		Play.Empty();
		Text label = Play.Make<Text>("Fps");
		label.gameObject.AddComponent<FpsCounter>();
		// After 0.6 s the counter reads exactly 60.00, which implies that the host advances at 60
		// frames per second; that rate is shown in green.
		Host.Wait(0.6f);
		Assert.Equal("60.00 FPS", label.text);
		Assert.Equal(Color.green, label.color);
	}

	/// <summary>
	/// Entering the trigger shows the alert image, and the sound plays at once and then every
	/// second. A 2.1 s wait therefore gives 3 plays, at 0, 1 and 2 s. After leaving, no more plays
	/// are added and the image is hidden.
	/// </summary>
	[Fact]
	public void LeavingTheAreaSoundsTheAlarmEverySecondUntilBack()
	{
		Play.Empty();
		LeavingAreaAlert alert = null;
		Host.Build(() =>
		{
			alert = Play.Make<AudioSource>("Area").gameObject.AddComponent<LeavingAreaAlert>();
			alert.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			alert.alertImage = new GameObject("Alert");
			alert.alertSound = new AudioClip();
		});
		GameObject plane = Play.Make<BoxCollider>("Plane").gameObject;
		plane.tag = "plane";
		AudioSource source = alert.GetComponent<AudioSource>();
		Assert.False(alert.alertImage.activeSelf);
		Host.Trigger(alert.gameObject, plane, true);
		Assert.True(alert.alertImage.activeSelf);
		Host.Wait(2.1f);
		Assert.Equal(3, source.playOneShotCount);
		Host.Trigger(alert.gameObject, plane, false);
		Host.Wait(2);
		Assert.Equal(3, source.playOneShotCount);
		Assert.False(alert.alertImage.activeSelf);
	}

	[Fact]
	public void AnUpsideDownCarRightsItselfAfterThreeSeconds()
	{
		Play.Empty();
		// Flipped upside down (roll 180), the car is still upside down at 2.5 s and upright by 3.5
		// s. It is then set at height 1 and keeps its yaw of 30°.
		CarSelfRighting car = Play.Make<Rigidbody>("Car").gameObject.AddComponent<CarSelfRighting>();
		car.transform.rotation = Quaternion.Euler(0, 30, 180);
		Host.Wait(2.5f);
		Assert.True(car.transform.up.y < 0);
		Host.Wait(1);
		Assert.True(car.transform.up.y > 0.99f);
		Assert.Equal(1, car.transform.position.y, 3);
		Assert.Equal(30, car.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void BackupTerrainPutsTheHeightsBackWhenDisabled()
	{
		Play.Empty();
		TerrainData data = new TerrainData();
		// The heights are zeroed before the backup component is made, so the backup holds 0 at [0,
		// 0]. Disabling the component writes that 0 back over the later 1.
		data.SetHeights(0, 0, new float[4, 4]);
		Terrain terrain = null;
		Host.Build(() =>
		{
			terrain = Play.Make<Terrain>();
			terrain.terrainData = data;
			terrain.gameObject.AddComponent<BackupTerrain>();
		});
		data.SetHeights(0, 0, new float[,] { { 1 } });
		Assert.Equal(1f, data.GetHeights(0, 0, 1, 1)[0, 0]);
		terrain.GetComponent<BackupTerrain>().enabled = false;
		Assert.Equal(0f, data.GetHeights(0, 0, 1, 1)[0, 0]);
	}
}
