using UnityEngine;

/// <summary>
/// State shared by the scenes: the level, the volumes and the play flags.
/// </summary>
public static class GameData
{
	public static bool isDebugVersion = false;
	public static int currentLevel = 1;

	public static bool isOnSound = true;
	public static float soundValue = 1;
	public static bool isOnBgm = true;
	public static float bgmValue = 1;

	public static bool isStop = false;
	public static bool isWin = false;
	public static bool isGameOver = false;

	public static bool isPC = true;

	public static GameObject loadingPlayerPrefs;

	public static void Reset ()
	{
		isStop = false;
		isWin = false;
		isGameOver = false;
	}

	public static void LoadStartSurface ()
	{
		Reset();
		Application.LoadLevel("StartSurface");
	}

	public static void LoadChooseLevel ()
	{
		Reset();
		Application.LoadLevel("ChooseLevel");
	}

	public static void MoreGames ()
	{
		// Placeholder address of the store page.
		Application.OpenURL("https://example.com/more-games");
	}
}
