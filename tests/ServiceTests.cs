/*
 * Checks the services the game prints to the console with tags: interstitial ads counted by flops,
 * the ad-free button, rewarded videos that unlock jumps, and score submission and leaderboard rows
 * after signing in.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServiceTests : Play
{
	/// <summary>
	/// A head hit and two frames make one crash; the loops below count exactly one flop for each
	/// call.
	/// </summary>
	static string Crash() { return Run("hit Head 0 -12 0", "frames 2"); }

	[Fact]
	public void EveryFifteenthFlopShowsAnInterstitialUnlessAdFree()
	{
		StartJump(1, 1);
		string output = "";
		// Fifteen rounds of two steps and a crash give flops 1 to 15 and exactly one interstitial.
		for (int i = 0; i < 15; i++) output += Steps(2) + Crash();
		Assert.Equal(15, PlayerPrefs.GetInt("Flops"));
		Assert.Single(Regex.Matches(output, @"\[ad\] interstitial at Main Menu"));
		PlayerPrefs.SetInt("isAdFree", 1);
		output = "";
		// With isAdFree set, flops 16 to 30 show no ad at all, even though they include the 30th.
		for (int i = 0; i < 15; i++) output += Steps(2) + Crash();
		Assert.DoesNotContain("[ad]", output);
	}

	[Fact]
	public void AdFreeButtonShowsOnlyPastFortyFiveFlopsWhenNotAdFree()
	{
		PlayerPrefs.SetInt("Flops", 45);
		Run("click Menu MenuButtons.MaintoLevel", "frames 2");
		Assert.False(Obj("AdFreeButton").activeSelf);
		// The flop count is read again when Home returns to the menu, so 46 shows the button there
		// while 45 did not.
		PlayerPrefs.SetInt("Flops", 46);
		Run("click L1J1 JumpPrefab.StartLevelAtJump", "frames 30", "click _manager Game.HomeButton", "frames 2");
		Assert.True(Obj("AdFreeButton").activeSelf);
		PlayerPrefs.SetInt("isAdFree", 1);
		Run("click L1J1 JumpPrefab.StartLevelAtJump", "frames 30", "click _manager Game.HomeButton", "frames 2");
		Assert.False(Obj("AdFreeButton").activeSelf);
	}

	[Fact]
	public void AWatchedVideoUnlocksTheCurrentJump()
	{
		Assert.Contains("[ad] rewarded video", Run("click Menu MenuButtons.MaintoLevel", "frames 30", "click Chartboost ChartboostManager.LaunchVideo"));
		Run("click L1J1 JumpPrefab.StartLevelAtJump", "frames 30");
		Run("click _manager Game.NextButton", "frames 2");
		Assert.Equal(1, Game.JumpNumber);
		// Watched during jump 1, the video marks L1J1 with -1, and the unlock count reads 2
		// because the video on the level select counted as well.
		Assert.Contains("[ad] rewarded video at Main Menu", Run("click Chartboost ChartboostManager.LaunchVideo"));
		Assert.Equal(-1, PlayerPrefs.GetInt("L1J1"));
		Assert.Equal(2, PlayerPrefs.GetInt("howManyUnlocks"));
		Run("click _manager Game.NextButton", "frames 2");
		Assert.Equal(2, Game.JumpNumber);
		Assert.Contains("[ad] rewarded video", Run("click Chartboost ChartboostManager.LaunchVideo"));
		// Open reloads the game without clearing prefs, so the third unlock and the unlock timer
		// survive into the new session.
		Open();
		Run("frames 1");
		Assert.Equal(3, Game.howManyUnlocks);
		Assert.Equal(Game.startUnlockTimer.ToBinary().ToString(), PlayerPrefs.GetString("PrefsTime"));
	}

	[Fact]
	public void SignedInSuccessSendsTheScoreAndFillsTheRows()
	{
		// Row2Score is made stale first, so the empty text read later shows that the rows were
		// refilled.
		Obj("Row2Score").GetComponent<Text>().text = "stale";
		Assert.Contains("signed in", Run("signin"));
		StartJump(1, 1);
		FlipAndRelease();
		string output = LandOnFinish();
		int score = Mathf.RoundToInt(Game.jumpScore);
		Assert.Contains("[google play] Player submitted " + score + " to YOUR_LEADERBOARD_ID", output);
		Assert.Equal(1f, Obj("LeaderboardGroup").GetComponent<CanvasGroup>().alpha);
		Assert.False(Obj("SignInButton").activeSelf);
		Assert.Equal("1", Label("Row1Rank"));
		Assert.Equal(score.ToString(), Label("Row1Score"));
		Assert.Equal("Player", Label("Row1Name"));
		Assert.Equal("", Label("Row2Score"));
	}
}
