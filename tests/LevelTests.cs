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
	static void Run(params string[] lines)
	{
		foreach (string line in lines) {
			Level.Command(line);
		}
	}

	static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }
	static bool Active(string name) { return GameObject.Find(name) ? true : false; }

	[Fact]
	public void LevelStartShowsTheGoal()
	{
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
}
