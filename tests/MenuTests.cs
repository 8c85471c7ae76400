/*
 * Checks the menu side of the game: what the first frames load and write, the title and level
 * panels sliding in, panel browsing that wraps, starting a jump, and the home and settings panels.
 * Each check follows the frames that the slides need, so the positions and alphas are read at
 * their end values.
 */
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void SceneStartReadsSavedStateAndSetsUpTheGame()
	{
		Run("frames 3");
		Assert.False(Obj("InGamePanel").activeSelf);
		// These are sample entries of the trick-name lists and of the three-index star score table
		// that the scene start fills in.
		Assert.Equal("Board", Game.Moves1[4]);
		Assert.Equal("None", Game.Moves2[0]);
		Assert.Equal(800, Game.LevelStarScores[0, 2, 2]);
		Assert.Equal(1200, Game.LevelStarScores[5, 9, 2]);
		// PrefsTime is written even though the constructor cleared every pref.
		Assert.NotEqual("", PlayerPrefs.GetString("PrefsTime"));
		Assert.All(Obj("Menu").GetComponent<MenuButtons>().levelPanels, p => Assert.NotNull(p.GetComponent<MenuLevelPanel>()));
		Assert.True(Chartboost.hasInterstitial(CBLocation.MainMenu) && Chartboost.hasRewardedVideo(CBLocation.MainMenu));
		Assert.True(RenderSettings.skybox.GetFloat("_Rotation") > 0f);
		Assert.Equal(Obj("Spot1").transform.position.x, Obj("MainCamera").transform.position.x, 3);
	}

	[Fact]
	public void TitleSlidesAwayAndTheLevelPanelsSlideIn()
	{
		Run("click Menu MenuButtons.MaintoLevel", "frames 10");
		Assert.True(Obj("Title").activeSelf);
		// After 10 of 30 frames the slide is still under way: the title is still shown and
		// LevelSelect has not reached x 0.
		Assert.True(Obj("LevelSelect").transform.position.x > 0f);
		Run("frames 20");
		Assert.False(Obj("Title").activeSelf);
		Assert.Equal(-1000f, Obj("Title").transform.position.y, 3);
		Assert.True(Obj("LevelPanel1").activeInHierarchy);
		Assert.Equal(0f, Obj("LevelSelect").transform.position.x, 3);
	}

	[Fact]
	public void LevelPanelsWrapBothWaysAndTheOldPanelIsSwitchedOff()
	{
		// Back from panel 1 wraps round to panel 6, and Next from 6 wraps to 1; each time, the
		// panel left behind is switched off.
		Run("click Menu MenuButtons.MaintoLevel", "frames 30", "click Menu MenuButtons.BackLevelPanel", "frames 20");
		Assert.True(Obj("LevelPanel6").activeSelf);
		Assert.False(Obj("LevelPanel1").activeSelf);
		Assert.Equal(0f, Obj("LevelPanel6").transform.position.x, 3);
		Run("click Menu MenuButtons.NextLevelPanel", "frames 20");
		Assert.True(Obj("LevelPanel1").activeSelf);
		Assert.False(Obj("LevelPanel6").activeSelf);
		// ShowLevel with 1 lines the camera up with Spot2, while the start view used Spot1.
		Run("click MainCamera MenuCamera.ShowLevel 1", "frames 300");
		Assert.Equal(Obj("Spot2").transform.position.x, Obj("MainCamera").transform.position.x, 1);
	}

	[Fact]
	public void StartingAJumpHidesTheMenuAndSpawnsThePlayer()
	{
		Assert.True(Obj("Music").GetComponent<AudioSource>().isPlaying);
		string output = StartJump(2, 3);
		Assert.False(Obj("MenuPlayer"));
		Assert.Equal(Obj("L2S3").transform.position, Obj("Player(Clone)").transform.position);
		Assert.Equal(2, Game.Level);
		Assert.Equal(10, Game.Spawns.Length);
		Assert.True(Obj("L2F3").activeSelf);
		// With no saved score for the jump, the label reads 0.
		Assert.Equal("Jump High 0", Label("HighScoreLabel"));
		Assert.True(Obj("MainCamera").GetComponent<Camera1>().enabled);
		Assert.False(Obj("MainCamera").GetComponent<MenuCamera>().enabled);
		Assert.False(Obj("Music").GetComponent<AudioSource>().isPlaying);
		Assert.Contains("[sound] Music: stop", output);
		Assert.Contains("[sound] _manager: start", output);
		Assert.False(Obj("LevelSelect").activeSelf);
		Assert.Equal(0f, Obj("LevelSelect").GetComponent<CanvasGroup>().alpha);
		// The in-game panel needs about 25 more frames to fade fully in.
		Run("frames 25");
		Assert.Equal(1f, Obj("InGamePanel").GetComponent<CanvasGroup>().alpha);
		Assert.True(Obj("InGamePanel").activeSelf);
	}

	[Fact]
	public void HomeAndSettingsPanels()
	{
		StartJump(1, 1);
		// Home needs about 110 frames to fade the level select back in and the in-game panel out,
		// and it removes the player.
		Run("click _manager Game.HomeButton", "frames 110");
		Assert.True(Obj("LevelSelect").activeSelf);
		Assert.Equal(1f, Obj("LevelSelect").GetComponent<CanvasGroup>().alpha);
		Assert.False(Obj("InGamePanel").activeSelf);
		Assert.Equal(0f, Obj("InGamePanel").GetComponent<CanvasGroup>().alpha);
		Assert.False(Obj("Player(Clone)"));
		Run("click _manager Game.SettingsButtonOnLevelSelect", "frames 40");
		Assert.True(Obj("SettingsPanel").activeSelf);
		// Opening settings slides LevelSelect down to -600; Done brings it back to 0.
		Assert.Equal(-600f, Obj("LevelSelect").transform.localPosition.y, 3);
		Run("click _manager Game.DoneButtonFromSettings", "frames 40");
		Assert.False(Obj("SettingsPanel").activeSelf);
		Assert.Equal(0f, Obj("LevelSelect").transform.position.y, 3);
		PlayerPrefs.SetInt("L6J10", 900);
		PlayerPrefs.SetInt("OverallHighScore", 900);
		PlayerPrefs.SetInt("isAdFree", 1);
		// Resetting scores removes the score keys but keeps isAdFree and PrefsTime.
		Run("click _manager Game.ResestScoresButton");
		Assert.False(PlayerPrefs.HasKey("L6J10") || PlayerPrefs.HasKey("OverallHighScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("isAdFree"));
		Assert.True(PlayerPrefs.HasKey("PrefsTime"));
		// ResetLevel returns to the title with the in-game panel hidden.
		Run("click _manager Game.ResetLevel", "frames 2");
		Assert.True(Obj("Title").activeSelf);
		Assert.False(Obj("InGamePanel").activeSelf);
	}
}
