/*
 * Each test builds a fresh level with Level.Build, feeds it the example's typed commands through
 * Run, and then asserts on the scene's objects, the printed output and the shared statics. Because
 * StaticVariables, PlayerPrefs, the Engine scene, the stubs' fields and Console output are all
 * process-wide, parallel runs are turned off. Tests that set such a value beforehand, like xpos or
 * signedIn, put it back themselves.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/JOBS.md, then the rules they rest on, each from a fresh level of the
/// example's scene and fed the example's typed commands.
/// </summary>
public class LevelTests
{
	// Runs the commands and returns what they print.
	static string Run(params string[] lines)
	{
		// Every later console write goes to this writer, including the stubs' ad and sign-in
		// prints, until the next Run replaces it; it is never restored.
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		foreach (string line in lines) {
			Level.Command(line);
		}
		return output.ToString();
	}

	// An ordinary level asks for 30 points unless told otherwise, in 60 s; the goal is tapped away.
	static void Play(int level, int targetScore = 30)
	{
		Level.Build(level);
		// The 5 s wait lets loading finish, since a tap during loading is ignored (see the tap
		// test). The goal panel is dismissed by its release.
		Run("pref targetScore " + targetScore, "pref timeLimit 60", "wait 5", "release ObjectiveObj");
	}

	/// <summary>
	/// Find gives null for hidden or destroyed objects, so these helpers throw on them; only Active
	/// tolerates that.
	/// </summary>
	static bool Playing(string name) { return GameObject.Find(name).GetComponent<AudioSource>().isPlaying; }
	static string Clip(string name) { return GameObject.Find(name).animation.playing; }

	static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }
	static bool Active(string name) { return GameObject.Find(name) ? true : false; }

	[Fact]
	public void LevelStartShowsTheGoal()
	{
		// Set before Build and cleared afterwards, because the static would leak into other tests.
		// The later assertion shows that the wolf starts at this x.
		StaticVariables.xpos = 7;
		Level.Build(3);
		Run("pref targetScore 30", "pref timeLimit 60", "wait 5");
		StaticVariables.xpos = 0;
		Assert.False(Active("loading"));
		Assert.True(Active("ObjectiveObj"));
		Assert.Equal("Score 30 in \n 01 Min and 00 Sec", Text("dText"));
		Assert.Equal("3", Text("lvno"));
		Assert.Equal("01:00", Text("Time"));
		Assert.False(Active("KillScore"));
		Assert.Equal(7, GameObject.Find("WolfLP-update").transform.position.x);
		Assert.True(GameObject.Find("GameplaySound").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void KillLevelShowsItsFixedGoal()
	{
		Level.Build(2);
		Run("wait 5");
		Assert.Equal("Kill 5 Zebra in \n 02 Min and 00 Sec", Text("dText"));
		Assert.True(Active("KillScore"));
		Assert.True(Active("targetimg"));
	}

	[Fact]
	public void TappingTheGoalStartsPlayButNotDuringLoading()
	{
		Level.Build(3);
		// The tap at 1 s falls during loading and changes nothing; after 4 more seconds the goal
		// is still shown and the game isn't over.
		Run("pref targetScore 30", "pref timeLimit 60", "wait 1", "release ObjectiveObj", "wait 4");
		Assert.True(Active("ObjectiveObj"));
		Assert.False(Active("GameOverObject"));
		Run("release ObjectiveObj", "wait 2");
		Assert.False(Active("ObjectiveObj"));
		Assert.True(Active("Controls") && Active("JumpButton") && Active("pauseButton"));
		// About 2 s of play from 60 s, allowing for frame rounding.
		Assert.Contains(Text("Time"), new[] { "00:57", "00:58" });
	}

	[Fact]
	public void ClockKeepsMinutesPastAnHour()
	{
		Level.Build(3);
		Run("pref targetScore 30", "pref timeLimit 3725", "wait 5");
		// 3725 s is 62 min 5 s, so the minutes are not wrapped into hours.
		Assert.Equal("62:05", Text("Time"));
	}

	[Fact]
	public void JumpOnlyWhileMovingAndNotPaused()
	{
		Play(3);
		Run("press JumpButton");
		Assert.Null(Clip("WolfLP-update"));
		Run("move 10 10", "press JumpButton");
		Assert.Equal("Jump", Clip("WolfLP-update"));
		Run("wait 1.1", "release JumpButton");
		Assert.Equal("Simple Idle", Clip("WolfLP-update"));
		Assert.True(Playing("WolfSound"));
		Run("key space");
		Assert.Equal("Jump", Clip("WolfLP-update"));
		// After the pause button is released, space no longer starts a jump.
		Run("wait 1.1", "release pauseButton", "key space");
		Assert.Equal("Simple Idle", Clip("WolfLP-update"));
	}

	[Fact]
	public void PauseShowsThePauseScreenAndFreezesTheClock()
	{
		Play(3);
		Run("press pauseButton");
		Assert.True(Playing("btnClickSound"));
		Assert.Contains("interstitial", Run("release pauseButton"));
		Assert.True(Active("PauseObject"));
		Assert.False(Active("JumpButton") || Active("Controls"));
		string time = Text("Time");
		Run("wait 3");
		Assert.Equal(time, Text("Time"));
	}

	[Fact]
	public void PreyInRangeFleesAndStaysUpright()
	{
		Play(3);
		GameObject path = GameObject.Find("RabbitPath");
		path.transform.position = new Vector3(0, 5, 0);
		GameObject zebra = GameObject.Find("Zebra");
		zebra.transform.eulerAngles = new Vector3(0, 90, 30);
		// With the wolf at (480, 30), the first Rabbit at (500, 0, 0) is about 36 away, the first
		// Hen at (500, 0, 100) about 73 away, and the Sheep row at z 300 about 270 away.
		Run("move 480 30", "wait 0.1");
		GameObject rabbit = GameObject.Find("Rabbit");
		Assert.True(rabbit.GetComponent<hoMove>().enabled);
		Assert.Equal("run", rabbit.animation.playing);
		Assert.Equal("walk", Clip("Hen"));
		Assert.Equal(5, path.transform.position.y);
		Assert.NotEqual(0, path.transform.position.x);
		Assert.Equal(0, zebra.transform.eulerAngles.z);
		Assert.False(GameObject.Find("Sheep").GetComponent<hoMove>().enabled);
	}

	[Fact]
	public void EatingPreyScoresAndRemovesIt()
	{
		Play(3);
		Run("trigger Rabbit", "wait 0.1");
		Assert.Equal("10", Text("Score"));
		Assert.Equal("Rabbit + 10", Text("ScorePopup"));
		Assert.True(Active("Blood(Clone)"));
		Assert.Equal(7, GameObject.FindGameObjectsWithTag("Rabbit").Length);
	}

	[Fact]
	public void KillLevelCountsEachSpeciesUpToItsCap()
	{
		Play(5);
		// Three Hens at 5 and a Zebra at 20 give 35 points, yet kills reaches only 2.
		Run("trigger Hen", "trigger Hen", "trigger Hen", "trigger Zebra");
		Assert.Equal(35, StaticVariables.score);
		Assert.Equal(2, StaticVariables.kills);
		Run("trigger Sheep", "trigger Sheep", "wait 0.1");
		Assert.False(Active("GameWinOBJ"));
		Run("trigger Sheep", "wait 0.1");
		Assert.True(Active("GameWinOBJ"));
	}

	[Fact]
	public void ExplosivesScoreOnceOthersOnEveryContactWhileRunning()
	{
		// A target of 1000 keeps the level from being won while the scores add up.
		Play(3, 1000);
		Run("collide Car");
		Assert.Equal(50, StaticVariables.score);
		Assert.True(Active("Explosion(Clone)"));
		Assert.True(GameObject.Find("Car").GetComponent<AudioSource>().isPlaying);
		// After the explosion the Car no longer answers to its tag, yet it is still found by name
		// until about a second has passed.
		Assert.Contains("no object tagged Car", Run("collide Car", "collide FuelTank", "wait 0.9"));
		Assert.True(Active("Car"));
		Run("wait 0.2", "collide Rabbit", "collide Rabbit");
		Assert.False(Active("Car") || Active("FuelTank"));
		// Car 50, FuelTank 50 and two Rabbit contacts at 10 each make 120.
		Assert.Equal(120, StaticVariables.score);
		Run("release pauseButton", "collide Rabbit");
		Assert.Equal(120, StaticVariables.score);
	}

	[Fact]
	public void WinUnlocksTheNextLevelAndItsAchievement()
	{
		// The stub's sign-in flag persists between tests, so it is cleared to check that a win
		// while signed out starts sign-in.
		GooglePlayCenterWrapper.signedIn = false;
		Play(3);
		string output = Run("pref LevelsUnlocked 2", "trigger Deer", "wait 0.1");
		Assert.True(Active("GameWinOBJ"));
		Assert.True(Playing("LevelCompleteSound"));
		Assert.Contains("sign-in started", output);
		Assert.Contains("Consoli: ad 2", output);
		// Winning level 3 raises LevelsUnlocked from 2 to 3; when it is already 5, it stays 5.
		Assert.Equal(3, PlayerPrefs.GetInt("LevelsUnlocked"));

		Play(3);
		output = Run("pref LevelsUnlocked 5", "trigger Deer", "wait 0.1");
		Assert.Contains("achievement unlocked achievement_3", output);
		Assert.Equal(5, PlayerPrefs.GetInt("LevelsUnlocked"));
	}

	[Fact]
	public void KillLevelWinsOnlyAtItsTarget()
	{
		Play(20);
		// Seven of the eight Rabbits are not enough on level 20; the eighth wins.
		for (int i = 0; i < 7; i++) {
			Run("trigger Rabbit");
		}
		Run("wait 0.1");
		Assert.False(Active("GameWinOBJ"));
		Run("trigger Rabbit", "wait 0.1");
		Assert.True(Active("GameWinOBJ"));
	}

	[Fact]
	public void TimeRunningOutFails()
	{
		Play(2);
		// Level 2's limit is 2 minutes, so 125 s runs past it.
		string output = Run("wait 125");
		Assert.True(Active("GameOverObject"));
		Assert.True(Playing("LevelFailSound"));
		Assert.False(Active("Controls"));
		Assert.Contains("Consoli: ad 2", output);
		Assert.False(Active("GameWinOBJ"));
	}

	[Fact]
	public void SoundSettingsGateMusicAndEffects()
	{
		Play(3);
		Run("sound off", "effects off", "wait 0.1", "press pauseButton", "move 10 10", "press JumpButton", "release JumpButton");
		// Read while sound and effects are off; turning them back on and waiting a few frames
		// restarts the music.
		bool music = Playing("GameplaySound"), click = Playing("btnClickSound"), wolf = Playing("WolfSound");
		Run("sound on", "effects on", "wait 0.1");
		Assert.False(music || click || wolf);
		Assert.True(Playing("GameplaySound"));
	}
}
