using UnityEngine;

/// <summary>
/// Main-menu behaviour: wires the menu buttons to scene loads and applies saved audio settings to
/// the main camera's audio source.
/// </summary>
public class StartSurfaceControl : MonoBehaviour {
	public tk2dUIItem b_StartGame;
    public tk2dUIItem b_help;
    public tk2dUIItem b_setting;
    public tk2dUIItem b_moreGames;

    public GameObject loadingPlayerPrefs;

	void Start () {
        //加载PlayerPrefs存储的数据，默认开启bgm，sound  
        GameData.loadingPlayerPrefs = loadingPlayerPrefs;  
        // Runs before Play below, so the music starts at the saved volume.
        ReadPlayerPrefs();

        //播放开始音乐  
        Camera.main.audio.Play();  

        //监听帮助按钮  
        b_help.OnClick += OnHelp;  

        //监听设置按钮  
        b_setting.OnClick += OnSetting;  

        //监听更多游戏  
        b_moreGames.OnClick += GameData.MoreGames; 
	}

    void Update()
    {
        // Unity maps the Android back button to Escape, so this also quits there.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Quit();
        }
    }

	void OnEnable()  
	{  
		// Subscribed only while enabled, so a disabled menu can't start a level; the other
		// handlers, added in Start, stay attached.
		b_StartGame.OnClick += StartGame;  
	}  

	void OnDisable()  
	{  
		b_StartGame.OnClick -= StartGame;  
	}

    void StartGame()
    {
		Application.LoadLevel("ChooseLevel");
    }

    void OnHelp()
    {
        Application.LoadLevel("Help");
    }

    void Quit()
    {
        Debug.Log("Quit");
        Application.Quit();
    }

    /// <summary>  
    /// 进入声音设置场景  
    /// </summary>  
    public void OnSetting()
    {
        Application.LoadLevel("Setting");
    }

    //加载PlayerPrefs存储的数据，默认开启bgm，sound  
    void ReadPlayerPrefs()
    {
        //游戏平台类型控制广告Banner显示  
        if (Application.platform == RuntimePlatform.Android)
            GameData.isPC = false;

        //音量  
        GameData.isOnSound = true;
        // With no saved key this returns 1, i.e. full volume.
        GameData.soundValue = PlayerPrefs.GetFloat("SoundValue", 1);

        //背景音乐  
        GameData.isOnBgm = true;
        GameData.bgmValue = PlayerPrefs.GetFloat("BgmValue", 1);
        // isOnBgm was just set true, so mute is always false here.
        Camera.main.audio.mute = !GameData.isOnBgm;
        Camera.main.audio.volume = GameData.bgmValue;  
    }
}
