/*
 * Checks the truck's steering and speed and the two helpers that follow it: the arrow above it and
 * the mini-map camera with its drawn arrow. The tests drive these through the host's tilt, press,
 * click and slide commands. Tilt is given as x, y, z acceleration, so after calibrating at (0, 0,
 * -1), a reading of (0.5, 0, -0.866) is a sideways tilt of 30 degrees.
 */
using System;
using UnityEngine;
using Xunit;

public class DrivingTests : Play
{
	static void Faces(GameObject target)
	{
		Transform arrow = Find("Arrow").transform;
		Vector3 to = target.transform.position - arrow.position;
		// Compares the unit vector from the arrow to the target with the arrow's forward, its
		// rotation applied to +z.
		Near(to * (1 / MathF.Sqrt(to.x * to.x + to.y * to.y + to.z * to.z)), arrow.rotation * new Vector3(0, 0, 1));
	}

	[Fact]
	public void ArrowRidesOnTheTruckAndFacesTheWarehouseThenTheDestination()
	{
		City(1, 0);
		Faces(Find("Ware_1"));
		Run("goto Ware_1", "frames 1");
		Near(Find("Truck").transform.position + new Vector3(0, 3, 0), Find("Arrow").transform.position);
		Faces(Find("Dest_1"));
	}

	[Fact]
	public void MiniMapStaysFiftyAboveTheTruck()
	{
		City(1, 0);
		Run("goto Dest_4", "frames 1");
		Vector3 truck = Find("Truck").transform.position;
		Near(new Vector3(truck.x, 50, truck.z), Find("MiniMapCamera").transform.position);
	}

	[Fact]
	public void MiniMapArrowIsDrawnOnTheTruckTurnedByItsHeading()
	{
		City(1, 0);
		string shown = Run("tilt 0 0 -1", "click CalibrateAccelerometer", "tilt 0.5 0 -0.866", "frames 3", "show");
		// At this tilt the heading grows by 5 degrees a frame: 15 after three frames here, and 10
		// after two in the steering test.
		Assert.Equal(15, Find("Truck").transform.eulerAngles.y, 3);
		// The arrow is centred in the mini-map viewport. Its x is 800 × (0.7 + 0.15) = 680 and its
		// y is 480 × 0.15 = 72, each less half the 15-pixel size.
		Assert.Contains("draw PlayerArrow (672.50, 64.50, 15.00, 15.00) turned 15.00", shown);
		Find("MiniMapCamera").GetComponent<Camera>().enabled = false;
		// Disabling only the Camera component stops the arrow from being drawn on the next frame.
		Assert.DoesNotContain("draw", Run("frames 1", "show"));
	}

	[Fact]
	public void SpeedButtonRaisesSpeedAndBrakeDropsIt()
	{
		City(1, 0);
		// Speed is a static field, so loading the level does not reset it and the test sets it
		// here.
		CarControllerScript.Speed = 0;
		Run("press Fire1", "click OnSpeedBtn true", "frames 1");
		Assert.Equal(0.008f, CarControllerScript.Speed, 4);
		Run("frames 100");
		Assert.Equal(0.504f, CarControllerScript.Speed, 4);
		Run("click OnSpeedBtn false", "click OnBrakeBtn true", "frames 20");
		Assert.Equal(-0.056f, CarControllerScript.Speed, 4);
		Run("click OnBrakeBtn false", "click OnSpeedBtn true", "release Fire1", "frames 10");
		// With Fire1 released, the speed button no longer changes Speed, which Show prints among
		// the scripts' static fields.
		Assert.Contains("CarControllerScript.Speed = -0.056", Run("show"));
	}

	[Fact]
	public void TiltSteersAfterCalibrationAndThrottlePushesAlongTheHeading()
	{
		City(1, 0);
		Transform truck = Find("Truck").transform;
		// Calibrating at the current reading makes it the neutral tilt, so 50 frames drive
		// straight along +z on the throttle's starting 0.5.
		Run("tilt 0.3 -0.4 -0.866", "click CalibrateAccelerometer", "frames 50");
		Assert.False(Active("CalibrationBox"));
		Near(Vector3.zero, truck.eulerAngles);
		Assert.Equal(0, truck.position.x, 4);
		Assert.True(truck.position.z > 0);

		Run("tilt 0 0 -1", "click CalibrateAccelerometer", "tilt 0.5 0 -0.866", "frames 2");
		Assert.Equal(10, truck.eulerAngles.y, 3);
		Assert.Equal(351, truck.eulerAngles.z, 3);

		Rigidbody body = truck.GetComponent<Rigidbody>();
		Vector3 before = body.velocity;
		Run("slide Throttle 1", "frames 1");
		// Taking the throttle to 1 adds 0.004 to the velocity in one frame, along the 15-degree
		// (π/12) heading reached on that third frame.
		Near(new Vector3(MathF.Sin(MathF.PI / 12), 0, MathF.Cos(MathF.PI / 12)) * 0.004f, body.velocity - before);

		Run("click Pause_Fnc");
		Vector3 stopped = truck.position;
		Run("frames 5");
		// Pause sets timeScale to 0, so Frame skips the physics step and the truck stays where it
		// is.
		Near(stopped, truck.position);
	}
}
