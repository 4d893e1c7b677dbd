/*
 * Builds every scene by hand: Register maps each name to a builder, and the host runs that builder
 * when the scene loads. A builder creates root objects with Make and Add, wires the references
 * between scripts and sets their fields. The host holds back Awake and OnEnable until the whole
 * builder returns, so every field is in place before any script runs. The loading widget is made
 * once and kept across loads, and both the start surface and the level chooser hand it on as
 * loadingPlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// The host's part of the scene files: each builder creates a scene's objects and sets the fields the
/// scene file would. Register adds them to Application and makes the loading widget prefab.
/// </summary>
public static class Scenes
{
	public static GameObject loadingWidget;

	public static void Register ()
	{
		// AddLevel replaces any entry with the same name, so a second Register call still leaves
		// one builder per scene.
		Application.AddLevel("StartSurface", StartSurface);
		Application.AddLevel("Setting", Setting);
		Application.AddLevel("ChooseLevel", ChooseLevel);
		Application.AddLevel("Loading", Loading);
		Application.AddLevel("Level1", Level1);
		if (loadingWidget != null) return;
		// A prefab: inactive and kept, so it only serves as Instantiate's original.
		loadingWidget = new GameObject("LoadingWidget");
		loadingWidget.SetActive(false);
		Object.DontDestroyOnLoad(loadingWidget);
		var widget = loadingWidget.AddComponent<LoadingWidgetControl>();
		widget.loading = loadingWidget.AddComponent<tk2dTiledSprite>();
		widget.limit = new Vector2(10, 100);
	}

	static GameObject Make (string name, Transform parent = null, Vector3 at = default)
	{
		var gameObject = new GameObject(name);
		gameObject.transform.parent = parent;
		gameObject.transform.localPosition = at;
		return gameObject;
	}

	static T Add<T> (string name, Transform parent = null, Vector3 at = default) where T : Component, new()
	{
		return Make(name, parent, at).AddComponent<T>();
	}

	static Camera MainCamera (Vector3 at)
	{
		var camera = Add<Camera>("Main Camera", null, at);
		// Camera.main looks up objects by this tag, so each scene's camera must carry it.
		camera.gameObject.tag = "MainCamera";
		camera.gameObject.AddComponent<AudioSource>();
		return camera;
	}

	public static void StartSurface ()
	{
		MainCamera(new Vector3(0, 0, -10));
		var menu = Add<StartSurfaceControl>("StartSurface");
		menu.b_StartGame = Add<tk2dUIItem>("StartButton");
		menu.b_help = Add<tk2dUIItem>("HelpButton");
		menu.b_setting = Add<tk2dUIItem>("SettingButton");
		menu.b_moreGames = Add<tk2dUIItem>("MoreGamesButton");
		menu.loadingPlayerPrefs = loadingWidget;
		var box = Add<StartSurfaceButtonControl>("Box");
		box.t_Pic = Add<tk2dSprite>("Picture", box.transform);
		box.t_txt = Add<tk2dSprite>("Text", box.transform);
		box.animator = box.gameObject.AddComponent<tk2dSpriteAnimator>();
	}

	public static void Setting ()
	{
		MainCamera(new Vector3(0, 0, -10));
		var setting = Add<SettingControl>("Setting");
		setting.b_music = Add<tk2dUIItem>("MusicButton");
		setting.b_sound = Add<tk2dUIItem>("SoundButton");
		setting.b_Goback = Add<tk2dUIItem>("BackButton");
		// The back button's click message goes to OnBack.
		setting.b_Goback.OnClick += setting.OnBack;
		setting.musicSetting = Make("MusicSetting");
		setting.musicSlide = setting.musicSetting.AddComponent<tk2dUIScrollbar>();
		setting.musicTileSprite = setting.musicSetting.AddComponent<tk2dTiledSprite>();
		setting.soundSetting = Make("SoundSetting");
		setting.soundSlide = setting.soundSetting.AddComponent<tk2dUIScrollbar>();
		setting.soundTileSprite = setting.soundSetting.AddComponent<tk2dTiledSprite>();
		// Both bars start 116 wide, and Program reads the sound bar's width after moving its
		// slider.
		setting.soundTileSprite.dimensions = setting.musicTileSprite.dimensions = new Vector2(116, 20);
	}

	public static void ChooseLevel ()
	{
		MainCamera(new Vector3(0, 0, -10));
		var choose = Add<ChooseLevelControl>("ChooseLevel");
		// There are two dots, one per page, and maxIndex below is 1, the index of the second dot.
		choose.dots = new[] { Add<tk2dSprite>("Dot0"), Add<tk2dSprite>("Dot1") };
		choose.pagesParent = Make("Pages");
		choose.linesParent = Make("Lines", choose.pagesParent.transform);
		// Both buttons are children of Pages, at local x -1 and 1, so moving Pages carries them
		// along.
		choose.levels = new[] { LevelButton(1, choose.pagesParent, -1), LevelButton(2, choose.pagesParent, 1) };
		choose.lines = new[] { Add<tk2dSprite>("Line", choose.linesParent.transform) };
		choose.b_Goback = Add<tk2dUIItem>("BackButton");
		choose.loadingPlayerPrefs = loadingWidget;
		choose.maxIndex = 1;
	}

	static LevelButtonControl LevelButton (int level, GameObject page, float x)
	{
		var button = Add<LevelButtonControl>("Level" + level, page.transform, new Vector3(x, 0.5f, 0));
		// LevelButtonControl.Start looks the item up with GetComponent, so the item must sit on
		// the button's own object.
		button.gameObject.AddComponent<tk2dUIItem>();
		button.level = level;
		return button;
	}

	public static void Loading ()
	{
		Add<changeScene>("Loading").text = Add<tk2dTextMesh>("Progress");
	}

	/// <summary>
	/// The bus starts at the origin heading +z; the get-on stop is at z 20, the drop-off stop at z 60.
	/// Passengers wait at x 4, clear of the bus.
	/// </summary>
	public static void Level1 ()
	{
		// A slab 1 unit thick centred at y -0.5 has its top face at y 0, where the bus and the
		// passengers stand.
		Add<Collider>("Ground", null, new Vector3(0, -0.5f, 0)).size = new Vector3(200, 1, 200);

		var car = Add<Car>("Bus");
		Transform bus = car.transform;
		car.gameObject.AddComponent<Rigidbody>();
		car.gameObject.AddComponent<physicStop>();
		car.motoSound = car.gameObject.AddComponent<AudioSource>();
		car.rightLight = Add<Light>("RightLight", bus);
		car.leftLight = Add<Light>("LeftLight", bus);
		car.godPoint = Make("GodPoint", bus, new Vector3(0, 6, -8));
		car.targetPoint = Make("TargetPoint", bus, new Vector3(0, 1, 0));
		// Centred 1 up with a height of 2, the body spans local y 0 to 2 and z -2.5 to 2.5.
		Add<Collider>("CarCollider", bus, new Vector3(0, 1, 0)).size = new Vector3(2, 2, 5);
		var wheels = new WheelCollider[4];
		for (int i = 0; i < 4; i++)
		{
			// i % 2 picks the side and i < 2 the axle: 0 is (-0.9, 1.5), 1 is (0.9, 1.5), 2 is
			// (-0.9, -1.5) and 3 is (0.9, -1.5), matching wfl, wfr, wbl and wbr below.
			wheels[i] = Add<WheelCollider>("WheelCollider" + i, bus, new Vector3(i % 2 == 0 ? -0.9f : 0.9f, 0.5f, i < 2 ? 1.5f : -1.5f));
			wheels[i].radius = 0.4f;
			wheels[i].suspensionDistance = 0.2f;
			Add<wheelbang>("Wheel" + i).CorrespondingCollider = wheels[i];
		}
		car.wfl = wheels[0];
		car.wfr = wheels[1];
		car.wbl = wheels[2];
		car.wbr = wheels[3];
		// Both paths are parented to the bus, so they move with it; each starts at local x 1.5 and
		// ends at x 4, one at z -1 and one at z 1, and getOffSpeed has one entry per path.
		car.getOffPath = new[] { Path(bus, new Vector3(1.5f, 0, 0), new Vector3(4, 0, -1)), Path(bus, new Vector3(1.5f, 0, 0), new Vector3(4, 0, 1)) };
		car.getOffSpeed = new[] { 0.5f, 0.5f };

		var getOn = Stop("GetOnStop", 20, true);
		// With no parent these nodes are world points, running from (4, 0, 19) and from (4, 0, 21)
		// to (1.5, 0, 20), level with the stop at z 20.
		getOn.walkPath = new[] { Path(null, new Vector3(4, 0, 19), new Vector3(1.5f, 0, 20)), Path(null, new Vector3(4, 0, 21), new Vector3(1.5f, 0, 20)) };
		getOn.walkSpeed = new[] { 0.5f, 0.5f };
		getOn.passagersAll = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Each parent is a root at the origin, so the local position is also the world
			// position: passenger i stands at x 5, z 18 + i, which runs from 18 to 21.
			var passager = Add<PassagerControl>("Passager" + i, Make("PassagerParent" + i).transform, new Vector3(5, 0, 18 + i));
			passager.gameObject.tag = "Passager";
			passager.humanAnimator = passager.gameObject.AddComponent<Animator>();
			passager.hitSound = passager.gameObject.AddComponent<AudioSource>();
			var box = passager.gameObject.AddComponent<Collider>();
			box.center = new Vector3(0, 1, 0);
			box.size = new Vector3(0.5f, 2, 0.5f);
			getOn.passagersAll[i] = passager.gameObject;
		}
		var arrow = Add<ArrowControl>("Arrow", getOn.transform);
		arrow.arrow = new Material();
		arrow.offsetSpeed = 0.01f;
		Stop("DropOffStop", 60, false);

		var camera = MainCamera(new Vector3(10, 8, -10));
		camera.gameObject.AddComponent<CameraFollow>().changeValue = 3;
		camera.gameObject.AddComponent<CameraConfig>();

		var main = Add<GameMain>("GameMain");
		main.doorToggle = Add<tk2dUIToggleButton>("DoorToggle");
		main.stopMenu = Add<StopMenu>("StopMenu");
		main.stopMenu.continueButton = Add<tk2dUIItem>("ContinueButton", main.stopMenu.transform);
		main.stopMenu.chooseButton = Add<tk2dUIItem>("ChooseButton", main.stopMenu.transform);
		main.stopMenu.retryButton = Add<tk2dUIItem>("RetryButton", main.stopMenu.transform);
		main.stopMenu.backButton = Add<tk2dUIItem>("BackButton", main.stopMenu.transform);
		main.stopMenu.textSprite = Add<tk2dSprite>("Text", main.stopMenu.transform);
		main.stopMenu.stopButton = Add<tk2dUIToggleButton>("StopButton");
		// GameMain subscribes to OnToggle in its Start, which runs only after the build, so
		// setting IsOn now calls no handler; turning it off later pauses the game.
		main.stopMenu.stopButton.IsOn = true;

		// The steering wheel and its UI camera stand apart from the level.
		var wheel = Add<PanCtrl>("SteeringWheel", null, new Vector3(100, 100, 0));
		// The UI camera sits 10 units in front of the wheel at the same x and y, so the wheel is
		// centred in its view.
		wheel.UIcamera = Add<Camera>("UICamera", null, new Vector3(100, 100, -10));
		wheel.gameObject.AddComponent<Collider>().size = new Vector3(2, 2, 0.2f);
		wheel.gameObject.AddComponent<tk2dSprite>();

		Add<AutoLan>("Windmill", null, new Vector3(-20, 0, 40));
		Make("tk2dUIManager");
	}

	/// <summary>
	/// Each stop gets a cube 1.5 before it and one 1.5 after it: for z 20 the cubes sit at world z
	/// 18.5 and 21.5, 0.5 up.
	/// </summary>
	static StopStage Stop (string name, float z, bool isGetOnArea)
	{
		var stage = Add<StopStage>(name, null, new Vector3(0, 0, z));
		stage.isGetOnArea = isGetOnArea;
		stage.cube1 = Cube(stage, -1.5f);
		stage.cube2 = Cube(stage, 1.5f);
		return stage;
	}

	static StopCube Cube (StopStage stage, float z)
	{
		var cube = Add<StopCube>("Cube", stage.transform, new Vector3(0, 0.5f, z));
		// A trigger collider reports overlaps without blocking, so the bus can drive through the
		// cubes.
		cube.gameObject.AddComponent<Collider>().isTrigger = true;
		cube.gameObject.AddComponent<Renderer>();
		cube.stage = stage;
		return cube;
	}

	static Spline Path (Transform parent, params Vector3[] nodes)
	{
		var spline = Add<Spline>("Path", parent);
		foreach (var node in nodes) Make("Node", spline.transform, node);
		return spline;
	}
}
