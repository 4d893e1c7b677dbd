/*
 * Plays Level1 through the Play helpers: each test loads it afresh, sets the bus, door toggle,
 * touches or wheel speed, runs frames and checks what the scripts did. Door and Bus read the
 * singletons on every use, so after each reload they reach the live objects rather than destroyed
 * ones.
 */
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
	static tk2dUIToggleButton Door => GameMain.GetInstance().doorToggle;
	static Transform Bus => Car.GetInstance().transform;

	[Fact]
	public void PassagersBoardAtTheFirstStopAndGetOffAtTheNextThenTheLevelIsWon ()
	{
		Load("Level1");
		Program.Arrive(20);
		Door.IsOn = true;
		Program.Until(() => Door.gameObject.activeSelf);
		Assert.All(Car.GetInstance().passagerControls, p => Assert.False(p.gameObject.activeSelf));
		Door.IsOn = false;
		Program.Arrive(60);
		Door.IsOn = true;
		Program.Until(() => GameData.isWin);
		Assert.All(Car.GetInstance().passagerControls, p => Assert.True(p.gameObject.activeSelf));
		// The win menu is found by the "(Clone)" suffix that Instantiate adds, and it must sit
		// under the tk2dUIManager object.
		Assert.Equal("tk2dUIManager", GameObject.Find("WinMenu(Clone)").transform.parent.name);
	}

	[Fact]
	public void DoorStaysShutWhenTheBusIsTurnedOrOverOneCubeAndLeavingTheStopDisablesIt ()
	{
		Load("Level1");
		// The bus is turned 30 degrees at z 20, then set straight but at z 23; after 100 frames,
		// neither pose may show the door.
		Bus.position = new Vector3(0, 0, 20);
		Bus.eulerAngles = new Vector3(0, 30, 0);
		Application.RunFrames(100);
		Assert.False(Door.gameObject.activeSelf);
		Bus.eulerAngles = Vector3.zero;
		Bus.position = new Vector3(0, 0, 23);
		Application.RunFrames(100);
		Assert.False(Door.gameObject.activeSelf);
		Program.Arrive(20);
		Bus.position = Vector3.zero;
		Application.RunFrames(1);
		Assert.False(Door.gameObject.activeSelf);
	}

	[Fact]
	public void HittingAStandingPassagerEndsTheGameButAWalkingOneDoesNot ()
	{
		Load("Level1");
		Program.Arrive(20);
		Door.IsOn = true;
		var passagers = Car.GetInstance().passagerControls;
		// A passenger who is walking to the bus is hit without ending the game; after a reload,
		// the first passenger, still standing, ends it and plays its hit sound.
		Program.Until(() => passagers[1].inGetOnState);
		Bus.position = passagers[1].transform.position;
		Application.RunFrames(1);
		Assert.False(GameData.isGameOver);

		Load("Level1");
		Bus.position = Car.GetInstance().passagerControls[0].transform.position;
		Application.RunFrames(1);
		Assert.True(GameData.isGameOver);
		Assert.True(Car.GetInstance().passagerControls[0].hitSound.isPlaying);
	}

	[Fact]
	public void PauseHoldsPassagersAndTheBusThenContinueResumesAndRetryReloads ()
	{
		Load("Level1");
		var body = Bus.GetComponent<Rigidbody>();
		body.velocity = new Vector3(0, 0, 5);
		Program.Arrive(20);
		Door.IsOn = true;
		var walker = Car.GetInstance().passagerControls[0];
		Application.RunFrames(5);
		// Switching the pause toggle off must put the game into its stopped state and turn the bus
		// kinematic.
		GameMain.GetInstance().stopMenu.stopButton.IsOn = false;
		Application.RunFrames(1);
		Assert.True(GameData.isStop);
		Assert.True(body.isKinematic);
		body.velocity = Vector3.zero; // a kinematic body stands still
		Vector3 held = walker.transform.position;
		Application.RunFrames(10);
		Assert.Equal(held, walker.transform.position);
		Program.Click("ContinueButton");
		Application.RunFrames(1);
		Assert.False(GameData.isStop);
		Assert.False(body.isKinematic);
		// Continue gives back the velocity held before the pause, 5 along z, and the walker moves
		// on.
		Assert.Equal(5, body.velocity.z);
		Assert.NotEqual(held, walker.transform.position);

		GameMain.GetInstance().stopMenu.stopButton.IsOn = false;
		Program.Click("RetryButton");
		Application.RunFrames(2);
		Assert.False(GameData.isStop);
		Assert.NotSame(walker, Car.GetInstance().passagerControls[0]);
		GameMain.GetInstance().stopMenu.stopButton.IsOn = false;
		Program.Click("ChooseButton");
		Application.RunFrames(1);
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
	}

	[Fact]
	public void CameraStaysNearGodPointIsPulledInFrontOfABoxAndRemovesTheLoadingWidget ()
	{
		Scenes.Register();
		Object.Instantiate(Scenes.loadingWidget);
		Application.RunFrames(1);
		Load("Level1");
		Assert.True(LoadingWidgetControl.instance == null);
		var follow = Camera.main.GetComponent<CameraFollow>();
		Assert.Equal(new Vector3(3, 6, -10), follow.transform.position);
		// The camera starts at (3, 6, -10); the wall's default one-unit box at z -5 spans z -5.5
		// to -4.5, and the camera is expected to end on its -4.5 face.
		new GameObject("Wall").AddComponent<Collider>().transform.position = new Vector3(1.5f, 3.5f, -5);
		follow.SetIn();
		follow.isGod = true;
		Application.RunFrames(1);
		Assert.Equal(-4.5f, follow.transform.position.z, 3);
	}

	[Fact]
	public void SteeringWheelTurnsOnlyForATouchBegunOnItAndEasesBack ()
	{
		Load("Level1");
		var wheel = Find<PanCtrl>("SteeringWheel");
		Touch(50, 50, TouchPhase.Began);
		Touch(400, 400, TouchPhase.Moved);
		// A touch that began at (50, 50), off the wheel, leaves the wheel at 0 however far it
		// moves.
		Assert.Equal(0, wheel.angle);
		// Counter-clockwise in 30 degree steps; the steps across the vertical count on too.
		for (int step = 0; step <= 20; step++)
		{
			// Points lie on a circle of radius 100 around (400, 300), starting at 10 degrees: step
			// 3 is 90 degrees past the start, and the 600 degrees swept by step 20 are expected to
			// stop at 360.
			float around = (10 + 30 * step) * Mathf.Deg2Rad;
			Touch(400 + 100 * (float)System.Math.Cos(around), 300 + 100 * (float)System.Math.Sin(around), step == 0 ? TouchPhase.Began : TouchPhase.Moved);
			if (step == 3) Assert.Equal(90, wheel.angle, 2);
		}
		Assert.Equal(360, wheel.angle);
		Touch(400, 400, TouchPhase.Ended);
		Input.touches = new Touch[0];
		Application.RunFrames(10);
		Assert.InRange(wheel.angle, 340, 355);
	}

	static void Touch (float x, float y, TouchPhase phase)
	{
		Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = phase } };
		Application.RunFrames(1);
	}

	[Fact]
	public void WheelSitsOnTheGroundOrHangsAndSpinsByRpm ()
	{
		Load("Level1");
		var wheel = Find<wheelbang>("Wheel0");
		Assert.Equal(0.4f, wheel.transform.position.y, 3);
		wheel.CorrespondingCollider.rpm = 100;
		Bus.position = new Vector3(0, 5, 0);
		Application.RunFrames(2);
		// Lifting the bus to y 5 leaves the wheel hanging 0.3 above it, at 5.3; 100 rpm is 600
		// degrees a second, so 12 degrees is 0.02 seconds of turning.
		Assert.Equal(5.3f, wheel.transform.position.y, 3);
		Assert.Equal(12, wheel.transform.eulerAngles.x, 2);
	}
}
