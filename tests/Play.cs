using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test opens the game afresh through the example host and plays it with typed commands; no
// command may print an exception.
public abstract class Play
{
	protected Play()
	{
		PlayerPrefs.DeleteAll();
		typeof(SA_Singleton<GooglePlayManager>).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Open();
	}

	// Opens the game as the phone does: a new process, signed out, that loads the scene.
	protected static string Open() { return Capture(Program.Start); }

	protected static string Run(params string[] lines)
	{
		return Capture(() => { foreach (string line in lines) Program.Execute(line); });
	}

	static string Capture(Action play)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { play(); }
		finally { Console.SetOut(console); }
		Assert.DoesNotContain("Exception", output.ToString());
		return output.ToString();
	}

	protected static GameObject Obj(string name)
	{
		return Engine.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
	}

	protected static string Label(string name) { return Obj(name).GetComponent<Text>().text; }
	protected static Game Game { get { return Obj("_manager").GetComponent<Game>(); } }
	protected static Jump Player { get { return Game.JumpScript; } }

	// From the title to the level select, browsing to the level's panel, then that jump.
	protected static string StartJump(int level, int jump)
	{
		Run("click Menu MenuButtons.MaintoLevel", "frames 30");
		for (int i = 1; i < level; i++) Run("click Menu MenuButtons.NextLevelPanel", "frames 15");
		return Run("click L" + level + "J" + jump + " JumpPrefab.StartLevelAtJump", "frames 30");
	}

	protected static string Steps(int count)
	{
		string output = "";
		for (int i = 0; i < count; i++) output += Run("key space", "frames 5");
		return output;
	}

	// Crouch, jump, trick 1 and (with trick 2 None) release, with a backflip on the way.
	protected static string FlipAndRelease()
	{
		return Steps(3) + Run("turn LowerBody 90", "frames 1", "turn LowerBody 180", "frames 1", "turn LowerBody 270", "frames 1") + Steps(1);
	}

	// Lands upright on the finish and waits for the landed panel.
	protected static string LandOnFinish(int jump = 1, int level = 1)
	{
		return Run("turn LowerBody 350", "enter L" + level + "F" + jump, "hit FrontFoot 0 -3 0", "frames 130");
	}
}
