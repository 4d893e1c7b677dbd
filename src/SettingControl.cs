/*
 * Runs the settings screen: the music and sound buttons choose which slider panel is visible, and
 * after the first mouse press each slider value is copied every frame into GameData, a bar width
 * and, for music, the main camera's audio volume. The back key or OnBack stops the music, saves
 * both values to PlayerPrefs and loads the start screen; OnPlay stops the music and loads level
 * selection without saving.
 */
using UnityEngine;

public class SettingControl : MonoBehaviour
{
	public tk2dUIItem b_music;
	public tk2dUIItem b_sound;
	public GameObject option;
	
	public tk2dSprite titles;
	
	public bool inTouch;
	
	public tk2dUIItem b_Goback;
	public GameObject musicSetting;
	public tk2dUIScrollbar musicSlide;
	public tk2dTiledSprite musicTileSprite;
	public GameObject soundSetting;
	public tk2dUIScrollbar soundSlide;
	public tk2dTiledSprite soundTileSprite;
	public Vector3 dimensionsVector;

	// Use this for initialization
	void Start ()
	{
		b_music.OnClickUIItem += OnPress;
		b_sound.OnClickUIItem += OnPress;
	
		// Both bars share this vector, so they take the sound bar's height and only x changes.
		dimensionsVector = soundTileSprite.dimensions;
		soundSlide.Value = GameData.soundValue;
		musicSlide.Value = GameData.bgmValue;
		
		SetPointer(true);
		SetPointer(false);
		
		Camera.main.audio.mute = false;
		Camera.main.audio.Play();
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyUp(KeyCode.Escape)) {
				OnBack();
		}

		if(Input.GetMouseButtonDown(0)){
			Debug.Log(" Mouse Down");
			inTouch = true;
		}
		
		if(inTouch){
			SetPointer(true);
			SetPointer(false);
		}
		
	}
	
	public void OnBack() {
		
		Camera.main.audio.Stop();
		
		SaveBgmSetting();
		SaveSoundSetting();
		GameData.LoadStartSurface();
	}
	
	void OnMusic ()
	{
		musicSetting.SetActive(true);
		soundSetting.SetActive(false);
	}
	
	void OnSound ()
	{
		musicSetting.SetActive(false);
		soundSetting.SetActive(true);
	}
	
	public void OnPress (tk2dUIItem button)
	{
		if (button == b_music) {
			OnMusic();
		} else if (button == b_sound) {
			OnSound();
		}
		
		
	}
	
	void HideMusicAndSound () {
		musicSetting.SetActive(false);
		soundSetting.SetActive(false);
	}
	
	void SetPointer(bool isSound)
	{
		if(isSound)
		{
			// A bar is 116 units wide at full value: a slider value of 0.5 gives width 58.
			dimensionsVector.x = 116* soundSlide.Value;
			soundTileSprite.dimensions = dimensionsVector;
			GameData.soundValue = soundSlide.Value;
		}
		else	
		{
			dimensionsVector.x =  116 * musicSlide.Value;
			musicTileSprite.dimensions = dimensionsVector;
			GameData.bgmValue = musicSlide.Value;
			
			Camera.main.audio.mute = false;
			Camera.main.audio.volume = GameData.bgmValue;
		}
	}
	
	void SaveBgmSetting() {
		PlayerPrefs.SetFloat("BgmValue", GameData.bgmValue);		
	}
	
	void SaveSoundSetting() {
		PlayerPrefs.SetFloat("SoundValue", GameData.soundValue);	
	}
	
	public void OnPlay()
	{
		Camera.main.audio.Stop();
		GameData.LoadChooseLevel();
	}

}
