/*
 * Checks the menu scenes: each test loads StartSurface, Setting or ChooseLevel, clicks named
 * buttons or sets sliders, keys or drags, runs frames, and asserts the scene that follows, the
 * saved preferences and the state of widgets. The loading-widget test builds the widget from the
 * registered prefab instead of loading a scene.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
	[Fact]
	public void StartSurfaceReadsSavedVolumesAndItsButtonsLoadTheirScenes ()
	{
		// With no saved preferences, the sound volume falls back to 1.
		PlayerPrefs.DeleteAll();
		Load("StartSurface");
		Assert.Equal(1, GameData.soundValue);
		Assert.True(Camera.main.audio.isPlaying);
		// Saved once, the music volume is read again by every following load, before each button
		// is tried.
		PlayerPrefs.SetFloat("BgmValue", 0.25f);
		foreach (var (button, scene) in new[] { ("StartButton", "ChooseLevel"), ("HelpButton", "Help"), ("SettingButton", "Setting") })
		{
			Load("StartSurface");
			Assert.Equal(0.25f, Camera.main.audio.volume);
			Program.Click(button);
			Application.RunFrames(1);
			Assert.Equal(scene, Application.loadedLevelName);
		}
		Load("StartSurface");
		Program.Click("MoreGamesButton");
		Assert.StartsWith("https://", Application.openedURL);
		Input.keysUp.Add(KeyCode.Escape);
		Application.RunFrames(1);
		Assert.True(Application.quitCalled);
	}

	[Fact]
	public void StartSurfaceBoxIsHiddenThenOpenBoxShowsTextAndPicture ()
	{
		Load("StartSurface");
		var box = Find<StartSurfaceButtonControl>("Box");
		Assert.Equal(0, box.t_Pic.transform.localScale.x);
		box.OpenBox();
		Assert.True(box.animator.IsPlaying("Open"));
		Application.RunFrames(30);
		Assert.Equal(1, box.t_txt.transform.localScale.x);
		Application.RunFrames(60);
		Assert.Equal(1, box.t_Pic.transform.localScale.x, 3);
	}

	[Fact]
	public void SettingSliderSetsBarAndVolumeAndEscapeSavesAndGoesBack ()
	{
		Load("Setting");
		var setting = Find<SettingControl>("Setting");
		setting.soundSlide.Value = 0.5f;
		// With the mouse pressed, one frame is expected to bring the bar to 58 wide and the sound
		// volume to 0.5.
		Input.mouseButtonsDown.Add(0);
		Application.RunFrames(1);
		Assert.Equal(58, setting.soundTileSprite.dimensions.x, 3);
		Assert.Equal(0.5f, GameData.soundValue);
		Input.keysUp.Add(KeyCode.Escape);
		Application.RunFrames(1);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("SoundValue"));
		// The default of -1 makes this check fail unless the music volume was written on leaving.
		Assert.Equal(GameData.bgmValue, PlayerPrefs.GetFloat("BgmValue", -1));
		Assert.Equal("StartSurface", Application.loadedLevelName);
	}

	[Fact]
	public void SettingTabsSwitchBetweenMusicAndSound ()
	{
		Load("Setting");
		var setting = Find<SettingControl>("Setting");
		Program.Click("MusicButton");
		Assert.True(setting.musicSetting.activeSelf);
		Assert.False(setting.soundSetting.activeSelf);
		Program.Click("SoundButton");
		Assert.False(setting.musicSetting.activeSelf);
		Assert.True(setting.soundSetting.activeSelf);
	}

	[Fact]
	public void ChooseLevelTurnsPagesOnQuickFlicksOnly ()
	{
		Load("ChooseLevel");
		var choose = Find<ChooseLevelControl>("ChooseLevel");
		// The first drag leaves the pages at x 0 with the second dot on sprite 8; the second drag
		// moves them to x -3.5 and swaps the dots' sprites 8 and 6.
		Program.Drag(400, 380);
		Assert.Equal(0, choose.pagesParent.transform.position.x, 3);
		Assert.Equal(8, choose.dots[1].spriteId);
		Program.Drag(400, 200);
		Assert.Equal(-3.5f, choose.pagesParent.transform.position.x, 3);
		Assert.Equal(6, choose.dots[1].spriteId);
		Assert.Equal(8, choose.dots[0].spriteId);
		Program.Click("BackButton");
		Application.RunFrames(1);
		Assert.Equal("StartSurface", Application.loadedLevelName);
	}

	[Fact]
	public void ChooseLevelSetLayoutPutsALineBetweenTwoLevels ()
	{
		Load("ChooseLevel");
		var choose = Find<ChooseLevelControl>("ChooseLevel");
		choose.SetLayout();
		Transform line = choose.lines[0].transform;
		Vector3 middle = (choose.levels[0].transform.position + choose.levels[1].transform.position) / 2;
		Assert.Equal(0, Vector3.Distance(middle, line.position), 3);
		// The line spans both levels: its scale is 2 × 2.4 long, and an up of -1 along x lays it
		// along the x axis.
		Assert.Equal(2 * 2.4f, line.localScale.y, 3);
		Assert.Equal(-1, line.up.x, 3);
	}

	[Fact]
	public void LevelButtonShowsLoadingAndReachesTheLevelThroughLoading ()
	{
		Load("ChooseLevel");
		var earlier = LoadingWidgetControl.instance;
		Program.Click("Level1");
		Application.RunFrames(3);
		Assert.Equal(1, GameData.currentLevel);
		Assert.Equal("Loading", Application.loadedLevelName);
		// A new widget, not the one found at the start, must be up on the Loading scene.
		Assert.True(LoadingWidgetControl.instance != null && LoadingWidgetControl.instance != earlier);
		Assert.Equal("0.3", Find<tk2dTextMesh>("Progress").text);
		Program.Until(() => Application.loadedLevelName == "Level1");
	}

	[Fact]
	public void LoadingWidgetBarRestartsAtItsLowerLimit ()
	{
		Scenes.Register();
		var widget = ((GameObject)Object.Instantiate(Scenes.loadingWidget)).GetComponent<LoadingWidgetControl>();
		widget.speed = 1000;
		Application.RunFrames(4);
		// At speed 1000, the bar reaches 90 after four frames, and the fifth frame sends it back
		// to 10.
		Assert.Equal(90, widget.loading.dimensions.x, 3);
		Application.RunFrames(1);
		Assert.Equal(10, widget.loading.dimensions.x, 3);
	}
}
