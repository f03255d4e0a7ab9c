// The start: the engine's part. It builds the scene in code (clips and sprites are blank
// placeholders named after their fields), runs frames, and passes taps and tilt typed on
// standard input, one command a line: tap NAME, tilt X, wait S.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Scene {
	/// <summary>
	/// SceneCtrl indexes this array by (int)SceneName, so the order must match that enum.
	/// </summary>
	public static GameObject[] Screens;//Title, Main, Help, Pause, End
	public static ButtonCtrl Buttons;
	public static GameCtrl Game;

	/// <summary>
	/// Runs until standard input ends; lines printed during a command, such as sounds, come before
	/// its status line.
	/// </summary>
	public static void Main () {
		Build();
		string line;
		while((line = Console.ReadLine()) != null){
			if(line.Trim() != "") Console.WriteLine(Run(line.Trim()));
		}
	}

	static GameObject Make (string name) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	static AudioClip Clip (string name) {
		return new AudioClip { name = name };
	}

	/// <summary>
	/// The box goes on first so that T's object gets Engine's trigger messages. Sizes are full
	/// widths, so the 0.8 by 1.2 player and a 0.5 ball touch when their centres are under 0.65
	/// apart across and under 0.85 apart up.
	/// </summary>
	static T Box<T> (GameObject go, float width, float height) where T : Component, new() {
		go.AddComponent<Collider2D>().size = new Vector3(width, height, 0);
		return go.AddComponent<T>();
	}

	// Objects are set up inactive and activated once their fields are set, as a scene loads.
	// The last scene's objects are deactivated first.
	public static void Build () {
		// Makes float.Parse and the 0.00 formats use a dot whatever the locale, so tilt 0.5 reads
		// as a half.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Inactive objects count too, so the prefabs and pooled copies of the last build go, along
		// with their pending invokes.
		foreach(Transform old in UnityEngine.Object.FindObjectsOfType<Transform>(true)){
			UnityEngine.Object.Destroy(old.gameObject);
		}
		// These static values outlive a build, such as a timeScale of 0 left by a paused game.
		Time.timeScale = 1;
		Input.acceleration = Vector3.zero;

		Screens = new[] { "Title", "Main", "Help", "Pause", "End" }.Select(Make).ToArray();
		GameObject root = Make("Root");
		root.AddComponent<SceneCtrl>().scenes = Screens;
		root.AddComponent<EffectMusicController>();
		root.AddComponent<PlayerPrefsController>().bgMusic = Clip("bgMusic");
		Buttons = root.AddComponent<ButtonCtrl>();
		Buttons.Scene_Main = Screens[1];
		Buttons.Scene_Pause = Screens[3];
		Buttons.Scene_End = Screens[4];
		Buttons.music = Screens[0].AddComponent<tk2dSprite>();
		Buttons.BtOnclick = Clip("BtOnclick");

		GameObject player = Make("Player");
		player.tag = "Player";
		player.AddComponent<Rigidbody2D>();
		// Main is still inactive, so GameCtrl wakes only when that screen is first opened, with
		// every field below already set.
		Game = Screens[1].AddComponent<GameCtrl>();
		Game.Player = Box<tk2dSpriteAnimator>(player, 0.8f, 1.2f);
		Game.tk2dCamera = Make("Camera");
		Game.screencenter = Make("ScreenCenter");
		Game.screencenter.AddComponent<Collider>();
		Game.distance = Make("Distance").AddComponent<tk2dTextMesh>();
		Game.distance.text = "0 m";
		Game.Muc_walk = Clip("Muc_walk");
		Game.Muc_fall = Clip("Muc_fall");
		Game.Muc_behit = Clip("Muc_behit");
		Game.Muc_jump = Clip("Muc_jump");

		// Prefabs
		Game.back_Pref = Make("back").AddComponent<Pre_back>();
		Game.rope_Pref = Make("rope").AddComponent<Pre_rope>();
		GameObject cannon = Make("cannon");
		cannon.AddComponent<tk2dSpriteAnimator>();
		Game.cannon_Pref = cannon.AddComponent<Pre_cannon>();
		Game.cannon_Pref.fire = Clip("fire");
		GameObject ball = Make("ball");
		ball.AddComponent<Renderer>();
		Game.cannon_Pref.ball_pref = Box<Pre_ball>(ball, 0.5f, 0.5f);
		GameObject explosion = Make("explosion");
		explosion.AddComponent<tk2dSpriteAnimator>();
		Game.fireworks_Pref = Make("fireworks").AddComponent<Pre_fireworks>();
		Game.fireworks_Pref.explosion = Box<Pre_explosion>(explosion, 1f, 1f);
		Game.fireworks_Pref.Muc_fireworks = Clip("Muc_fireworks");
		GameObject cloud = Make("cloud");
		cloud.AddComponent<tk2dSprite>();
		Game.cloud_Pref = cloud.AddComponent<Pre_cloud>();
		GameObject crow = Make("crow");
		crow.AddComponent<tk2dSpriteAnimator>();
		Game.crow_Pref = Box<Pre_crow>(crow, 0.6f, 0.4f);
		Game.crow_Pref.Muc_crow = Clip("Muc_crow");

		// Main, Help, Pause, End and the prefabs stay inactive, so the prefabs never update and
		// Count never sees them.
		foreach(GameObject go in new[] { root, Screens[0], player, Game.tk2dCamera, Game.screencenter, Game.distance.gameObject }){
			go.SetActive(true);
		}
	}

	public static string Run (string command) {
		string[] words = command.Split(' ');
		string arg = words.Length > 1 ? words[1] : "";
		if(words[0] == "tap"){
			// The screen is the argument up to its first underscore: Main_jump needs Main open.
			GameObject screen = Screens.FirstOrDefault(s => s.name == arg.Split('_')[0]);
			if(screen == null || !screen.activeSelf){
				Console.WriteLine(arg + " is not on an open screen");
			}else {
				// Each message reaches every behaviour on the root that has a method of that name;
				// the second message is the whole argument, such as Title_start.
				Buttons.gameObject.SendMessage("BtDown");
				Buttons.gameObject.SendMessage(arg);
			}
		}else if(words[0] == "tilt"){
			Input.acceleration = new Vector3(float.Parse(arg), 0, 0);
		}else if(words[0] == "wait"){
			// Each second is 30 frames of 1/30 s, rounded: wait 0.5 runs 15 frames, wait 0.04 runs
			// one, and wait 0.01 runs none.
			for(int i = (int)Math.Round(float.Parse(arg) * 30); i > 0; i--){
				Engine.Step(1 / 30f);
			}
		}else {
			return "unknown command: " + command;
		}
		return Status();
	}

	static int Count<T> () where T : Component {
		return UnityEngine.Object.FindObjectsOfType<T>().Length;
	}

	static string Status () {
		// Fields are key=value words split by spaces. The distance text "12 m" holds a space, so a
		// reader splitting on spaces gets just 12. Count sees active objects only, so recycled
		// copies drop out.
		Vector3 p = Game.Player.transform.position;
		return string.Format("screens={0} distance={1} player={2:0.00},{3:0.00} anim={4} timeScale={5} music={6} icon={7} "
		                     + "back={8} rope={9} cannon={10} ball={11} cloud={12} crow={13} fireworks={14} explosion={15}",
		                     string.Join("+", Screens.Where(s => s.activeSelf).Select(s => s.name)), Game.distance.text,
		                     p.x, p.y, Game.Player.CurrentClip, Time.timeScale, PlayerPrefs.GetInt("music"), Buttons.music.spriteId,
		                     Count<Pre_back>(), Count<Pre_rope>(), Count<Pre_cannon>(), Count<Pre_ball>(),
		                     Count<Pre_cloud>(), Count<Pre_crow>(), Count<Pre_fireworks>(), Count<Pre_explosion>());
	}
}
