/*
 * Tests the driving level (level 2) and the workshop it loads (level 3). Most tests send text
 * commands through the door triggers, or set fields on scene objects and then read the results
 * back. They cover the workshop door and checkpoints, the paint the car returns with, pedestrian
 * animation, anti-roll bars, effects, lightmaps, responsive UI and internet time.
 */
using UnityEngine;
using Xunit;

public class RoadTests : WorldTest
{
	[Fact]
	public void CarDrivesIntoTheWorkshop()
	{
		// Entering both door triggers with the car loads level 3 within 0.3 s.
		string output = Run("enter DoorOpen Car", "enter DoorInside Car", "wait 0.3", "show");

		Assert.Equal(3, Application.loadedLevel);
		Assert.Contains("UI Root/pnWorkshop/lbCredits: 0", output);
		Assert.Contains("UI Root/pnWorkshop/lbDistanceUnit: km", output);
	}

	[Fact]
	public void DoorFollowsTheCarAndCheckpointIsKept()
	{
		WorkshopDoorLogic door = Find<WorkshopDoorLogic>("Workshop");
		string output = Run("enter DoorOpen Car", "send Workshop GetStatusBoolOpen", "exit DoorOpen Car", "send Workshop GetStatusBoolOpen",
			"exit DoorInside Car", "send Workshop GetStatusBoolOpen", "get Manager currentLevelZoneName", "set Manager gameMode Checkpoint", "enter DoorInside Car");

		// The door opens when the car enters DoorOpen, closes when it leaves it, and opens again
		// when the car leaves DoorInside.
		Assert.Contains("GetStatusBoolOpen = True\nGetStatusBoolOpen = False\nGetStatusBoolOpen = True\ncurrentLevelZoneName = zone_city", output);
		Assert.False(door.GetStatusBoolOpen());
		Assert.Equal(3, Application.loadedLevel);
		// With gameMode set to Checkpoint, driving in records checkpoint 3.
		Assert.Equal(3, Manager.Instance.currentCheckPoint);
	}

	[Fact]
	public void CarComesBackFromTheWorkshopInItsPaintAtTheDoor()
	{
		Color paint = new Color(0.2f, 0.4f, 0.6f);
		SettingsManager.SetCarColor(1, paint);
		Run("set Manager indexCurrentCar 1", "set Manager gameMode Checkpoint", "set Checkpoint actualIndex 5", "enter DoorInside Car", "wait 0.1", "key Escape");
		// A single 1 s frame lets the loading screen finish and level 2 come back.
		Frames(1, 1f);

		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, Find<InfoCar>("Car").id);
		Assert.Equal(paint, Find<CarVisuals>("Car").Body.renderer.material.color);
		// On return, the car is placed at the door, at (20, 0, 5), in its saved paint, and the
		// checkpoint index survives.
		Assert.Equal(new Vector3(20, 0, 5), Find<Transform>("Car").position);
		Assert.Equal(5, Find<CheckpointLogic>("Checkpoint").actualIndex);
	}

	[Fact]
	public void DoorIgnoresUntaggedAndUnpaintableBodies()
	{
		Run("enter DoorOpen Pedestrian");
		// Only a tagged car reacts at the door. The pedestrian shows nothing.
		Assert.False(Active("pnCantPaint"));

		Run("enter DoorOpen OtherCar", "enter DoorInside OtherCar", "wait 0.1");
		// A car that can't be painted shows pnCantPaint, keeps the door shut and stays on level 2.
		Assert.True(Active("pnCantPaint"));
		Assert.False(Find<WorkshopDoorLogic>("Workshop").GetStatusBoolOpen());
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void PedestrianWalksWithTheTrafficAI()
	{
		Animator animator = Find<Animator>("Pedestrian");
		Run("set Pedestrian targetSpeed 3", "set Pedestrian steering -0.5", "set Pedestrian Rigidbody.constraints None");
		// Steering -0.5 gives Direction -22.5, that is 45 per unit. Clearing the constraints still
		// ends with rotation frozen.
		Assert.Equal(1f, animator.GetFloat("Speed"));
		Assert.Equal(-22.5f, animator.GetFloat("Direction"));
		Assert.Equal(RigidbodyConstraints.FreezeRotation, Find<Rigidbody>("Pedestrian").constraints);

		Run("set Pedestrian Rigidbody.velocity.z 2", "set Pedestrian targetSpeed 0.5");
		// Once targetSpeed drops to 0.5 while moving at 2, Speed falls to 0.
		Assert.Equal(0f, animator.GetFloat("Speed"));

		// This quaternion turns the body 90° about y, so an x velocity now lies along its facing,
		// as z did before.
		Run("set Pedestrian Transform.localRotation.y 0.7071068", "set Pedestrian Transform.localRotation.w 0.7071068",
			"set Pedestrian Rigidbody.velocity.z 0", "set Pedestrian Rigidbody.velocity.x 2");
		Assert.Equal(0f, animator.GetFloat("Speed"));
	}

	[Fact]
	public void AntiRollBarPushesTheWheelsApart()
	{
		string output = Run("set WheelLeft compression 0.2", "set WheelRight compression 0.1", "get WheelLeft AntiRollBarForce", "get WheelRight AntiRollBarForce");

		// A compression gap of 0.1 gives ±600, that is 6000 per unit, pushed equally and
		// oppositely on the two wheels.
		Assert.Contains("AntiRollBarForce = 600\nAntiRollBarForce = -600", output);
	}

	[Fact]
	public void FlareShowsBrieflyAndHidesWhenSparksStop()
	{
		Run("send Sparks ActiveFlare");
		Assert.True(Active("Flare"));
		// The flare lasts only one frame, and Stop hides it at once.
		Frames(1);
		Assert.False(Active("Flare"));

		Run("send Sparks ActiveFlare", "send Sparks Stop");
		Assert.False(Active("Flare"));
	}

	[Fact]
	public void RubbishTakesTheBodyColour()
	{
		Run("send Rubbish ChangeColor");

		// The particles take the car body's default red, and the car's visuals are linked to them.
		Assert.Equal(new Color(0.8f, 0.1f, 0.1f), Find<ParticleSystem>("Rubbish").startColor);
		Assert.Same(Find<CarVisuals>("Car"), Find<RubbishParticles>("Rubbish").carVisual);
	}

	[Fact]
	public void LightmapIndexIsSetOnEachEnable()
	{
		// Re-enabling the renderer restores lightmap index 2 over the 0 set just before.
		Run("set Lightmapped Renderer.lightmapIndex 0", "set Lightmapped active false", "set Lightmapped active true");

		Assert.Equal(2, Find<Renderer>("Lightmapped").lightmapIndex);
	}

	[Fact]
	public void TracerLogsTheStackAsAnError()
	{
		Assert.Contains("Error:    at System.Environment.get_StackTrace()\n   at Tracer.OnEnable()", Run("set Tracer active true"));
	}

	[Fact]
	public void ResponsiveWidgetScalesForTheScreen()
	{
		UIResponsive responsive = Find<UIResponsive>("ResponsiveWidget");
		UIWidget widget = Find<UIWidget>("ResponsiveWidget");

		// The widget's scale is the curve evaluated at 1630 / 1136, about 1.435.
		Assert.Contains("screenWidthLimit = 1630", Run("get ResponsiveWidget UIResponsive.screenWidthLimit"));
		Assert.Equal(responsive.scaleCurve.Evaluate(1630f / 1136f), widget.transform.localScale.x);
		Assert.Equal(new[] { 47, -8, -16, 16 }, new[] { widget.leftAnchor.absolute, widget.rightAnchor.absolute, widget.topAnchor.absolute, widget.bottomAnchor.absolute });
	}

	[Fact]
	public void InternetTimeWaitsRealSecondsNotGameTime()
	{
		// Sixty frames of 1 s game time bring no internet time, yet 1.5 real seconds of wait do.
		Frames(60, 1f);
		Assert.False(Find<InternetTimeUtility>("Manager").HasTimeFromInternet());

		Assert.Contains("Son las", Run("wait 1.5"));
		Assert.True(Find<InternetTimeUtility>("Manager").HasTimeFromInternet());
	}
}
