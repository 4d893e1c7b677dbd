/*
 * Plays the game through the host: Main registers the scene builders, then acts scene by scene and
 * prints what each step left behind. An action only queues input or changes state, and nothing
 * follows until Application.RunFrames advances the host, so frames follow every action. A load
 * takes effect at the end of a frame and the new scene's scripts get Start in the next, which is
 * why two frames follow each load. Until and Arrive poll state that the game's scripts change, and
 * they throw if that state never comes.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays one game from the start surface to a won level, as a player would, and prints each step.
/// The game has no driving code, so the bus is moved by setting its position.
/// </summary>
public static class Program
{
	static void Step (string text) => Console.WriteLine("== " + text);

	public static void Click (string name) => GameObject.Find(name).GetComponent<tk2dUIItem>().SimulateClick();

	/// <summary>A mouse drag along the screen's middle row, then time for the pages to settle.</summary>
	public static void Drag (float fromX, float toX)
	{
		Input.mousePosition = new Vector3(fromX, 300, 0);
		Input.mouseButtonsDown.Add(0);
		// The press is seen for this one frame only, because the host clears mouseButtonsDown at
		// the end of each frame.
		Application.RunFrames(1);
		Input.mousePosition = new Vector3(toX, 300, 0);
		Input.mouseButtonsUp.Add(0);
		// At the default 0.02 s, 70 frames give the pages 1.4 s of game time.
		Application.RunFrames(70);
	}

	/// <summary>Runs frames until the condition holds, at most a minute of game time.</summary>
	public static void Until (Func<bool> condition)
	{
		for (int i = 0; i < 3000 && !condition(); i++) Application.RunFrames(1);
		// The condition is checked again because the loop also stops at the cap, and a condition
		// still false then fails the run instead of leaving it stuck.
		if (!condition()) throw new Exception("the game did not get there");
	}

	/// <summary>Sets the bus over the stop at z and holds it there until the door toggle shows.</summary>
	public static void Arrive (float z)
	{
		// The position is set directly and nothing drives the bus there, so the game's own code
		// must see the bus over the stop and show the toggle.
		Car.GetInstance().transform.position = new Vector3(0, 0, z);
		Until(() => GameMain.GetInstance().doorToggle.gameObject.activeSelf);
	}

	public static int Main ()
	{
		Scenes.Register();
		Application.LoadLevel("StartSurface");
		Application.RunFrames(2);
		Step($"{Application.loadedLevelName}: sound {GameData.soundValue}, music {GameData.bgmValue}");

		Click("SettingButton");
		Application.RunFrames(2);
		GameObject.Find("SoundSetting").GetComponent<tk2dUIScrollbar>().Value = 0.5f;
		Input.mouseButtonsDown.Add(0);
		Application.RunFrames(1);
		Step($"{Application.loadedLevelName}: sound slider at 0.5, bar width {GameObject.Find("SoundSetting").GetComponent<tk2dTiledSprite>().dimensions.x}");
		Click("BackButton");
		Application.RunFrames(2);
		Step($"{Application.loadedLevelName}: saved sound {PlayerPrefs.GetFloat("SoundValue")}, music {PlayerPrefs.GetFloat("BgmValue")}");

		Click("StartButton");
		Application.RunFrames(2);
		Drag(400, 200);
		Step($"{Application.loadedLevelName}: flick left, pages at x {GameObject.Find("Pages").transform.position.x}, dot 1 sprite {GameObject.Find("Dot1").GetComponent<tk2dSprite>().spriteId}");
		Drag(200, 400);
		Step($"{Application.loadedLevelName}: flick right, pages at x {GameObject.Find("Pages").transform.position.x}, dot 0 sprite {GameObject.Find("Dot0").GetComponent<tk2dSprite>().spriteId}");
		Click("Level1");
		Application.RunFrames(2);
		while (Application.loadedLevelName == "Loading")
		{
			Step($"Loading: progress {GameObject.Find("Progress").GetComponent<tk2dTextMesh>().text}, loading widget shown: {LoadingWidgetControl.instance != null}");
			Application.RunFrames(1);
		}
		// When the loop ends, Level1 has just been built at the end of the last frame; one more
		// frame gives its scripts Start.
		Application.RunFrames(1);
		Step($"{Application.loadedLevelName} (level {GameData.currentLevel}): camera at {Camera.main.transform.position}, loading widget removed: {LoadingWidgetControl.instance == null}");

		var door = GameMain.GetInstance().doorToggle;
		Arrive(20);
		Step($"bus held over the get-on stop for {GameObject.Find("Cube").GetComponent<StopCube>().time:0.00} s: door toggle shown");
		// Turning the toggle on runs GameMain.OnDoorToggle, which hides the toggle again and opens
		// the bus door.
		door.IsOn = true;
		var passagers = Car.GetInstance().passagerControls;
		foreach (var passager in passagers)
		{
			// Passengers are awaited one at a time in array order, and foreach gives each lambda
			// its own passager.
			Until(() => passager.inGetOnState);
			Step($"{passager.name} walks to the bus");
			Until(() => !passager.gameObject.activeSelf);
			Step($"{passager.name} boards");
		}
		Until(() => door.gameObject.activeSelf);
		door.IsOn = false;
		Step($"all {passagers.Length} aboard, door closed: toggle shown {door.gameObject.activeSelf}");

		// With the toggle off, GameMain.OnStopToggle shows the stop menu.
		GameMain.GetInstance().stopMenu.stopButton.IsOn = false;
		Application.RunFrames(5);
		Step($"paused: menu shown {GameObject.Find("StopMenu") != null}, isStop {GameData.isStop}");
		Click("ContinueButton");
		Application.RunFrames(1);
		Step($"continued: menu shown {GameObject.Find("StopMenu") != null}, isStop {GameData.isStop}");

		Arrive(60);
		Step("bus held over the drop-off stop: door toggle shown");
		door.IsOn = true;
		Until(() => GameData.isWin);
		foreach (var passager in passagers) Step($"{passager.name} got off at {passager.transform.position}");
		// Instantiate names a copy after its original plus (Clone), so the win menu is found by
		// that name.
		Transform winMenu = GameObject.Find("WinMenu(Clone)").transform;
		Step($"won: {winMenu.name} under {winMenu.parent.name}, isWin {GameData.isWin}");
		return 0;
	}
}
