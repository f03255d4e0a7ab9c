/*
 * Handles button actions for the title, main, help, pause and end screens, and keeps the music
 * setting. The setting is stored under the PlayerPrefs key "music" as 1 or -1. It is read once in
 * Awake and shown each frame through the music sprite. Pausing sets Time.timeScale to 0, and both
 * ways out of pause set it back to 1. None of these handlers is called within this class.
 */
using UnityEngine;

public class ButtonCtrl : MonoBehaviour {
	public GameObject Scene_Pause;
	public GameObject Scene_Main;
	public GameObject Scene_End;

	public tk2dSprite music;
	private int musicID;
	/// <summary>
	/// Set by Pause_home so that hazard triggers stop ending the game while the title loads;
	/// GameCtrl.OnEnable clears it.
	/// </summary>
	public static bool bo_tohome;//来回切换主界面时只触发一次
	
	public AudioClip BtOnclick;
	void Awake () {
		if(!PlayerPrefs.HasKey("music")){
			//Music
			musicID = 1;//-1静音 1播放
			PlayerPrefs.SetInt("music",musicID);
		}else{
			musicID = PlayerPrefs.GetInt("music");
		}

	}

	// Update is called once per frame
	void Update () {
		Scene_End.transform.position = new Vector3(GameCtrl.camera_Max,0,-2);

		if(musicID == 1){
			music.spriteId = 2;
		}
		if(musicID == -1){
			music.spriteId = 3;
		}
	}

	//公共
	void BtDown () {
		EffectMusicController.Instance.Play(BtOnclick);
	}

	//Title
	void Title_start () {
		SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main);
		
	}
	
	void Title_help () {
		SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Help);
	}
	
	void Title_music () {
		//声音---
		musicID *= -1;
		PlayerPrefs.SetInt("music",musicID);
		PlayerPrefsController.Instance.ChangeBgMusicState ();
		PlayerPrefsController.Instance.ChangeSoundEffectState ();
	}

	void Title_Umeng (){
		EasySDK.CallFeedBack();
	}

	//Main
	void Main_pause () {
		Scene_Pause.transform.position = new Vector3(GameCtrl.camera_Max,0,-2);

		SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Pause);
		Time.timeScale = 0;
	}
	
	void Main_jump () {
		// Presses during a jump are ignored; GameCtrl clears bo_isjump when the landing tween
		// ends.
		if(!GameCtrl.bo_isjump){
			GameEventCtrl.TriggerJump();
		}
	}

	//End
	void End_home () {
		SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Title);
	}
	
	void End_retry () {
		SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main);
	}

	void End_share () {
		string share = "总算跑到了"+(int)GameCtrl.camera_Max+"米,快来试试看你能跑多远!";
		EasySDK.CallShare(share);
	}

	//Help
	void Help_back () {
		SceneCtrl.Instance.CloseScene(SceneCtrl.SceneName.Help);
		if(Scene_Main.activeSelf){
			// GameCtrl.OnEnable opens Help at the start of each run, so closing it while the main
			// screen is active is what starts movement.
			GameCtrl.bo_isstart = true;
		}

	}

	//Pause
	void Pause_back () {
		Time.timeScale = 1;
		SceneCtrl.Instance.CloseScene(SceneCtrl.SceneName.Pause);
	}

	void Pause_home () {
		GameCtrl.bo_isstart = false;
		bo_tohome = true;
		Time.timeScale = 1;
		SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Title);
	}
}
