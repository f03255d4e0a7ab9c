/*
 * Drives the example scene through xUnit. The constructor captures console output, rebuilds the
 * scene and clears the recorded Android calls. Each test then feeds text commands to Scene.Run and
 * reads the status line that comes back. Helpers pick fields out of that line, count whole printed
 * lines such as sound names, and compare recorded Android calls in order. Long runs are stepped in
 * short waits, under loop caps, until a screen or animation appears. Build does not reset
 * GameCtrl's static fields, which the tests read and set directly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time, each on a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
	/// <summary>
	/// Holds everything printed since the constructor ran, including the sound and Android lines
	/// the stubs print.
	/// </summary>
	private readonly StringWriter said = new StringWriter();

	public JobTests () {
		// Redirected before Build, so lines printed while the scene wakes, such as the background
		// music starting, are counted too.
		Console.SetOut(said);
		Scene.Build();
		// The list is static and keeps every earlier test's calls; clearing it leaves only this
		// test's calls.
		AndroidJavaObject.calls.Clear();
	}

	private static string Run (params string[] commands) {
		string status = "";
		foreach(string command in commands) status = Scene.Run(command);
		return status;
	}

	private static string Get (string status, string key) {
		// The value is the first word starting with key=. A value with a space is cut, so distance
		// "9 m" gives 9.
		return status.Split(' ').First(w => w.StartsWith(key + "=")).Substring(key.Length + 1);
	}

	private static int Count (string status, string key) {
		return int.Parse(Get(status, key));
	}

	private static float PlayerX (string status) {
		return float.Parse(Get(status, "player").Split(',')[0]);
	}

	private static bool Playing (string clip) {
		// Counts active sources only, and only those whose Play set isPlaying; a one-shot never
		// counts.
		return UnityEngine.Object.FindObjectsOfType<AudioSource>().Any(s => s.isPlaying && s.clip != null && s.clip.name == clip);
	}

	private int Times (string line) {
		// Trim drops the carriage return WriteLine leaves on Windows; a line counts only if it
		// matches whole.
		return said.ToString().Split('\n').Count(l => l.Trim() == line);
	}

	private static void StartRun () {
		// Help_back over Main starts the run; the 0.1 s wait (3 frames) comes before the full tilt
		// to the right.
		Run("tap Title_start", "tap Help_back", "wait 0.1", "tilt 1");
	}

	private static string UntilGameOver () {
		string status = "";
		// Makes at most 90 one-second waits and stops at the first status that mentions End.
		for(int i = 0; i < 90 && !status.Contains("End"); i++) status = Run("wait 1");
		return status;
	}

	private static void AssertCalls (params object[][] expected) {
		// Each expected call is joined with |, as in currentActivity|ShowFeedback, and must match
		// the recorded object, method and arguments in number and order.
		Assert.Equal(expected.Select(e => string.Join("|", e)), AndroidJavaObject.calls.Select(c => string.Join("|", new object[] { c.Item1, c.Item2 }.Concat(c.Item3))));
	}

	[Fact]
	public void TitleStart_OpensMainWithHelpAndWaits () {
		Assert.StartsWith("screens=Main+Help ", Run("tap Title_start"));
		// Help is still open over Main, so a second of full tilt leaves both distance and x at 0.
		string status = Run("tilt 1", "wait 1");
		Assert.Equal("0", Get(status, "distance"));
		Assert.Equal(0f, PlayerX(status));
	}

	[Fact]
	public void TitleHelp_BackStartsTheRunOnlyOverMain () {
		GameCtrl.bo_isstart = false;//static: an earlier test may have left it set
		Assert.StartsWith("screens=Title+Help ", Run("tap Title_help"));
		Assert.StartsWith("screens=Title ", Run("tap Help_back"));
		Assert.False(GameCtrl.bo_isstart);
		Run("tap Title_start", "tap Help_back");
		Assert.True(GameCtrl.bo_isstart);
	}

	[Fact]
	public void TitleMusic_FlipsSoundOffAndOn () {
		string status = Run("tap Title_music", "wait 0.1");
		Assert.Equal("-1", Get(status, "music"));
		Assert.Equal("3", Get(status, "icon"));
		Assert.False(Playing("bgMusic"));
		status = Run("tap Title_music", "wait 0.1");
		Assert.Equal("1", Get(status, "music"));
		Assert.Equal("2", Get(status, "icon"));
		Assert.True(Playing("bgMusic"));
		Assert.Equal(1, Times("play BtOnclick"));//the second click is silent
		// One line comes from the music started at build and one from turning it back on.
		Assert.Equal(2, Times("loop bgMusic"));
	}

	[Fact]
	public void TitleUmeng_AsksForFeedback () {
		Run("tap Title_Umeng");
		AssertCalls(new object[] { "currentActivity", "ShowFeedback" });
	}

	[Fact]
	public void Run_TiltWalksAndTheCameraFollows () {
		StartRun();
		string status = Run("wait 2");
		float x = PlayerX(status);
		// 60 frames at full tilt move the player about 5 units a second.
		Assert.InRange(x, 9.5f, 10.1f);
		// The distance shown is whole units, truncated: x 9.87 shows 9.
		Assert.Equal(((int)x).ToString(), Get(status, "distance"));
		Assert.Equal("walk", Get(status, "anim"));
		Assert.Equal(x, Scene.Game.tk2dCamera.transform.position.x, 2);
		Assert.Equal(x, Scene.Game.screencenter.transform.position.x, 2);
		Assert.True(Playing("Muc_walk"));
	}

	[Fact]
	public void Run_TiltDeadZoneAndLimitsOnWalkingBack () {
		// Kept short of x 3.4, where no cannonball can fall.
		Run("tap Title_start", "tap Help_back", "tilt -0.09");
		Assert.Equal("stay", Get(Run("wait 1"), "anim"));
		Assert.False(Playing("Muc_walk"));
		Assert.InRange(PlayerX(Run("tilt -1", "wait 1")), -1.4f, -1.1f);
		float x = PlayerX(Run("tilt 1", "wait 0.8", "tilt -1", "wait 1"));
		// After walking about 4 forward, the player can walk back only to about 3 units behind
		// camera_Max.
		Assert.InRange(x, GameCtrl.camera_Max - 3.2f, GameCtrl.camera_Max - 2.9f);
		Assert.True(PlayerX(Run("tilt 1", "wait 0.3")) > x + 1);
	}

	[Fact]
	public void Scenery_SpawnsAheadAndRecyclesBehind () {
		StartRun();
		int balls = 0;
		for(int i = 0; i < 12; i++) balls = Math.Max(balls, Count(Run("wait 0.5"), "ball"));
		string status = Run("wait 0.1");
		foreach(string kind in new[] { "back", "rope", "cannon" }){
			// Spawning ahead and recycling behind keep 1 to 3 of each kind active at a time.
			Assert.InRange(Count(status, kind), 1, 3);
		}
		Assert.True(balls > 0);
	}

	[Fact]
	public void Cloud_OneAtATime () {
		StartRun();
		for(int i = 0; i < 30; i++){
			string status = Run("wait 0.5");
			if(Count(status, "cloud") == 0) status = Run("wait 0.04");//the next one comes a frame later
			Assert.Equal(1, Count(status, "cloud"));
		}
	}

	[Fact]
	public void Crows_OnlyAfter30m () {
		Run("tap Title_start", "tap Help_back");
		// camera_Max is set by hand with no tilt: at 30 no crow comes in 25 s, and at 30.5 at
		// least one does.
		GameCtrl.camera_Max = 30;
		Run("wait 25");
		Assert.Equal(0, Times("play Muc_crow"));
		GameCtrl.camera_Max = 30.5f;
		Run("wait 25");
		Assert.True(Times("play Muc_crow") > 0);
	}

	[Fact]
	public void Fireworks_OnlyAfter80mThenASeriesEvery4_5s () {
		StartRun();
		string status = Run("wait 17");
		// 17 s of full tilt passes x 84 with no fireworks yet; the loop then polls in 0.1 s steps
		// for the first.
		Assert.True(PlayerX(status) > 84);
		Assert.Equal(0, Count(status, "fireworks"));
		while(Count(status, "fireworks") == 0) status = Run("wait 0.1");
		Run("tilt 0");
		Assert.True(Count(Run("wait 2"), "explosion") > 0);
		// The first series is gone by 5.3 s; the second starts at 5.5 s.
		status = Run("wait 4.5");
		Assert.Equal(1, Count(status, "fireworks"));
		Assert.True(Count(status, "explosion") > 0);
	}

	[Fact]
	public void Jump_UpAndDownInOneSecondIgnoringTapsInTheAir () {
		StartRun();
		string status = Run("wait 1", "tap Main_jump");
		Assert.Equal("jump", Get(status, "anim"));
		// Half a second after the jump, y rounds to 2.8; a second tap in the air plays no second
		// jump sound.
		Assert.Equal(2.8f, float.Parse(Get(Run("wait 0.5"), "player").Split(',')[1]), 1);
		Run("tap Main_jump");
		Assert.Equal(1, Times("play Muc_jump"));
		Assert.Equal(1.54f, float.Parse(Get(Run("wait 0.5"), "player").Split(',')[1]), 2);
		Assert.False(GameCtrl.bo_isjump);
	}

	[Fact]
	public void GameOver_HazardEndsTheRun () {
		StartRun();
		string status = Run("wait 0.1");
		for(int i = 0; i < 900 && Get(status, "anim") != "fall"; i++) status = Run("wait 0.1");
		Run("tap Main_jump");//a tap during the fall
		status = UntilGameOver();
		Assert.StartsWith("screens=Main+End ", status);
		Assert.Equal("fall", Get(status, "anim"));
		Assert.Equal("-7.00", Get(status, "player").Split(',')[1]);
		Assert.True(Times("play Muc_behit") > 0);
		// IndexOf takes first occurrences, so the first fall sound must come after the first hit
		// sound.
		Assert.True(said.ToString().IndexOf("play Muc_fall") > said.ToString().IndexOf("play Muc_behit"));
		Assert.False(Playing("Muc_walk"));
		Assert.Equal(GameCtrl.camera_Max, Scene.Screens[4].transform.position.x);
	}

	[Fact]
	public void Pause_FreezesResumesAndGoesHome () {
		StartRun();
		Run("wait 2");
		string status = Run("tap Main_pause");
		Assert.StartsWith("screens=Main+Pause ", status);
		Assert.Equal("0", Get(status, "timeScale"));
		Assert.Equal(GameCtrl.camera_Max, Scene.Screens[3].transform.position.x);
		// With timeScale 0 every frame's deltaTime is 0, so a paused second moves nothing.
		Assert.Equal(PlayerX(status), PlayerX(Run("wait 1")));
		status = Run("tap Pause_back", "wait 1");
		Assert.Equal("1", Get(status, "timeScale"));
		Assert.True(PlayerX(status) > 14);
		status = Run("tap Main_pause", "tap Pause_home");
		Assert.StartsWith("screens=Title ", status);
		foreach(string kind in new[] { "back", "rope", "cannon", "cloud", "crow", "fireworks" }){
			Assert.Equal(0, Count(status, kind));
		}
		Assert.StartsWith("screens=Title ", Run("wait 3"));//hazards left behind end nothing
		Assert.Equal(0, Times("play Muc_behit"));
	}

	[Fact]
	public void End_ShareRetryAndHome () {
		StartRun();
		UntilGameOver();
		// The share text carries camera_Max truncated to whole metres.
		int metres = (int)GameCtrl.camera_Max;
		Run("tap End_share");
		AssertCalls(new object[] { "currentActivity", "openShare", "总算跑到了" + metres + "米,快来试试看你能跑多远!", "" });
		string status = Run("tap End_retry", "wait 0.1");
		Assert.StartsWith("screens=Main+Help distance=0 m player=0.00,1.51 ", status);
		Run("tap Help_back", "wait 0.1", "tilt 1");
		Assert.StartsWith("screens=Main+End ", UntilGameOver());
		Assert.StartsWith("screens=Title ", Run("tap End_home"));
	}

	[Fact]
	public void SSWPlatform_CallsTheActivity () {
		SSWPlatform.InitSSW("id", "secret");
		SSWPlatform.InitSSWADS("id");
		SSWPlatform.ExitSSWADS();
		SSWPlatform.ReportScore("12");
		SSWPlatform.ShowRank();
		SSWPlatform.ShowRank(true);
		SSWPlatform.ShowRank(false, "week");
		// initSSWAD gets a fixed second string after the id; each ShowRank overload passes only
		// the arguments it was given.
		AssertCalls(new object[] { "currentActivity", "SSWInit", "id", "secret" }, new object[] { "currentActivity", "initSSWAD", "id", "游戏大厅" },
		            new object[] { "currentActivity", "exitSSW" }, new object[] { "currentActivity", "SSWUpdateScore", "12" },
		            new object[] { "currentActivity", "SSWShowRank" }, new object[] { "currentActivity", "SSWShowRank", true },
		            new object[] { "currentActivity", "SSWShowRank", false, "week" });
	}

	[Fact]
	public void UmengController_CallsTheAgent () {
		const string agent = "com.umeng.analytics.game.UMGameAgent";
		UmengController.InitUmeng("key");
		UmengController.onResume();
		UmengController.onResume("key", "360");
		UmengController.onPause();
		UmengController.onKillProcess();
		UmengController.UmengFeedBack();
		// InitUmeng records two calls, init and startLevel Game; the others pass currentActivity
		// first, and feedback goes to the activity instead of the agent.
		AssertCalls(new object[] { agent, "init", "currentActivity" }, new object[] { agent, "startLevel", "Game" },
		            new object[] { agent, "onResume", "currentActivity" }, new object[] { agent, "onResume", "currentActivity", "key", "360" },
		            new object[] { agent, "onPause", "currentActivity" }, new object[] { agent, "onKillProcess", "currentActivity" },
		            new object[] { "currentActivity", "ShowFeedback" });
	}

	[Fact]
	public void SocialSdkController_CallsTheActivity () {
		SocialSdkController.InitSocial("key", "title", "content", "url", true, false, true);
		SocialSdkController.OpenShare("text", "title");
		SocialSdkController.OpenShare("text");
		AssertCalls(new object[] { "currentActivity", "initShare", "key", "title", "content", "url", true, false, true },
		            new object[] { "currentActivity", "openShare", "text", "title" }, new object[] { "currentActivity", "openShare", "text", "" });
	}
}
