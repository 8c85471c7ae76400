/*
 * Checks what happens after a jump ends on or off a finish: a miss restarts the jump, and a hit
 * opens the landed panel with high or lower score groups, stars, saved scores and the readout. It
 * also follows Next onward through jumps and levels, and the tutorial's own completion panel. Each
 * test reaches its landing with FlipAndRelease and then lands upright, with timings in frames that
 * the panel checks depend on.
 */
using UnityEngine;
using Xunit;

public class SuccessTests : Play
{
	[Fact]
	public void MissingTheFinishRestartsTheJump()
	{
		StartJump(1, 1);
		FlipAndRelease();
		Jump missed = Player;
		// Entering the inactive L1F2 prints that object, counts as a miss and replaces the player.
		string output = Run("turn LowerBody 350", "enter L1F2", "hit FrontFoot 0 -3 0", "frames 10");
		Assert.Contains("inactive object: L1F2", output);
		Assert.Contains("Missed", output);
		Assert.False(missed);
		// The combo label drops below 100 during the miss and is back at 100 with full alpha after
		// 60 more frames.
		Assert.True(Obj("ComboLabel").transform.localPosition.y < 100f);
		Run("frames 60");
		Assert.Equal("", Label("ComboLabel"));
		Assert.Equal(100f, Obj("ComboLabel").transform.localPosition.y, 3);
		Assert.Equal(1f, Game.comboLabel.color.a, 3);
	}

	[Fact]
	public void LandingOnTheFinishOpensTheLandedPanelWithANewHighScore()
	{
		StartJump(1, 1);
		GooglePlayConnection.PlayerName = "Rival";
		// A Rival score is submitted while signed out; nothing is printed for Google Play at the
		// success, and the rows stay empty.
		SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(Game.LEADERBOARD_ID, 5000);
		FlipAndRelease();
		// "Success" appears between 50 and 65 frames after touchdown, and the landed panel within
		// the next 60, which is why LandOnFinish waits 130 frames.
		string output = Run("turn LowerBody 350", "enter L1F1", "hit FrontFoot 0 -3 0", "frames 50");
		Assert.DoesNotContain("Success", output);
		output = Run("frames 15");
		Assert.Contains("Success", output);
		Assert.Contains("[sound] _manager: jumpcomplete", output);
		Assert.DoesNotContain("[google play]", output);
		Assert.False(Obj("LandedPanel").activeSelf);
		output = Run("frames 60");
		Assert.DoesNotContain("Success", output);
		Assert.True(Obj("LandedPanel").activeSelf);
		Assert.Equal(0f, Obj("LandedPanel").transform.position.y, 3);
		Assert.True(Obj("HighScoreGroup").activeSelf);
		Assert.False(Obj("LowerScoreGroup").activeSelf);
		Assert.True(Obj("HighStar1").activeSelf);
		Assert.False(Obj("HighStar2").activeSelf);
		Assert.Contains("[sound] Star1Sound: starbig", output);
		// The leaderboard is dimmed to 0.44 and the sign-in button shown when no one has signed
		// in, compared with an alpha of 1 when signed in.
		Assert.Equal(0.44f, Obj("LeaderboardGroup").GetComponent<CanvasGroup>().alpha);
		Assert.True(Obj("SignInButton").activeSelf);
		Assert.Equal("", Label("Row1Score"));
		Assert.Equal("", Label("Row1Name"));
		int score = Mathf.RoundToInt(Game.jumpScore);
		Assert.Equal(score.ToString(), Label("HighHighScore"));
		Assert.Equal(score, PlayerPrefs.GetInt("L1J1"));
		Assert.Equal(score, PlayerPrefs.GetInt("OverallHighScore"));
		Assert.Equal("L1J1", PlayerPrefs.GetString("OverallHighScoreLevel"));
		Assert.Equal("Next Jump Unlocked", Label("ReadOutLabel"));
		// The button shows the next multiplier, 1.5x, which Next from this panel applies.
		Assert.Equal("1.5x", Label("NextMultiplierButton"));
	}

	[Fact]
	public void NextFromTheLandedPanelRaisesTheMultiplierAndMovesOn()
	{
		StartJump(1, 1);
		FlipAndRelease();
		LandOnFinish();
		string output = Run("click _manager Game.NextButtonFromSuccessPanel", "frames 10");
		Assert.Equal(1.5f, Game.scoreMultiplier);
		Assert.Equal("1.5X", Label("MultiplierLabel"));
		Assert.NotEqual(Vector3.one, Obj("MultiplierLabel").transform.localScale);
		// The multiplier and the flip count are saved as soon as Next is pressed.
		Assert.Equal(1.5f, PlayerPrefs.GetFloat("OverallHighMultiplier"));
		Assert.Equal(1, PlayerPrefs.GetInt("Flips"));
		Assert.Contains("[sound] _manager: next", output);
		Assert.Equal(2, Game.JumpNumber);
		Assert.Equal(Obj("L1S2").transform.position, Obj("Player(Clone)").transform.position);
		Assert.True(Obj("L1F2").activeSelf);
		Assert.False(Obj("L1F1").activeSelf);
		Run("frames 100");
		Assert.False(Obj("LandedPanel").activeSelf);

		FlipAndRelease();
		Assert.Contains("[sound] Ticker: ticker", LandOnFinish(2));
		Assert.Equal("Next Jump Unlocked  -  2 jump streak", Label("ReadOutLabel"));
		Run("frames 120");
		// The high score shown is scaled by the 1.5 multiplier; a jumpScore of 400, for example,
		// would show 600.
		Assert.Equal(Mathf.RoundToInt(Game.jumpScore * 1.5f).ToString(), Label("HighHighScore"));
	}

	[Fact]
	public void NextAfterTheLastJumpGoesToTheNextLevelAndFromLevelSixToLevelOne()
	{
		StartJump(1, 10);
		FlipAndRelease();
		LandOnFinish(10);
		Run("click _manager Game.NextButtonFromSuccessPanel", "frames 5");
		// Next after the last jump of level 1 starts level 2 at jump 1.
		Assert.Equal(2, Game.Level);
		Assert.Equal(1, Game.JumpNumber);
		Assert.True(Obj("L2F1").activeSelf);
		Run("click _manager Game.HomeButton", "frames 110");
		for (int i = 0; i < 5; i++) Run("click Menu MenuButtons.NextLevelPanel", "frames 15");
		Run("click L6J10 JumpPrefab.StartLevelAtJump", "frames 30");
		FlipAndRelease();
		LandOnFinish(10, 6);
		Run("click _manager Game.NextButtonFromSuccessPanel", "frames 5");
		// Next after level 6, jump 10, wraps round to level 1, jump 1.
		Assert.Equal(1, Game.Level);
		Assert.Equal(1, Game.JumpNumber);
	}

	[Fact]
	public void LowerScoreShowsTheStandingHighScoreAndItsStars()
	{
		PlayerPrefs.SetInt("L1J4", 700);
		PlayerPrefs.SetInt("L1J5", 100);
		StartJump(1, 4);
		Assert.Equal("Jump High 700", Label("HighScoreLabel"));
		FlipAndRelease();
		// Landing below the saved 700 keeps the saved score and shows the lower score group with
		// two stars, not three.
		LandOnFinish(4);
		Assert.False(Obj("HighScoreGroup").activeSelf);
		Assert.True(Obj("LowerScoreGroup").activeSelf);
		Assert.Equal("700", Label("LowerCurrentHigh"));
		Assert.Equal(Mathf.RoundToInt(Game.jumpScore).ToString(), Label("LowerScore"));
		Assert.True(Obj("LowStar2").activeSelf);
		Assert.False(Obj("LowStar3").activeSelf);
		Assert.Equal(700, PlayerPrefs.GetInt("L1J4"));
		// With a score already saved for L1J5, the readout is expected to name that jump rather
		// than report an unlock.
		Assert.Equal("Next Jump L1J5", Label("ReadOutLabel"));
	}

	[Fact]
	public void TutorialSuccessOpensItsPanelAndGoesOnToLevelOne()
	{
		Run("click Menu MenuButtons.MaintoLevel", "frames 30", "click L0J1 JumpPrefab.StartLevelAtJump", "frames 30");
		FlipAndRelease();
		Vector3 start = Obj("Monolith").transform.position;
		LandOnFinish(1, 0);
		Assert.True(Obj("TutorialCompletePanel").activeSelf);
		Assert.False(Obj("LandedPanel").activeSelf);
		Run("frames 100");
		Assert.Equal(0f, Obj("TutorialCompletePanel").transform.position.y, 3);
		// While the tutorial panel is shown, the Monolith is moved to MonoSpot; after the start
		// button it is hidden and back at its first position.
		Assert.Equal(Obj("MonoSpot").transform.position, Obj("Monolith").transform.position);
		string output = Run("click _manager Game.StartButtonFromComplete", "frames 80");
		Assert.Contains("[sound] _manager: startfromtutorial", output);
		Assert.Equal(1, Game.Level);
		Assert.Equal(1, Game.JumpNumber);
		Assert.Equal(Obj("L1S1").transform.position, Obj("Player(Clone)").transform.position);
		Assert.False(Obj("TutorialCompletePanel").activeSelf);
		Assert.False(Obj("Monolith").activeSelf);
		Assert.Equal(start, Obj("Monolith").transform.position);
	}
}
