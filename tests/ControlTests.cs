/*
 * Drives the game through Play's typed commands to check the in-jump controls: moving back,
 * forward and resetting between jumps and levels, turning the player round, the cameras and sky
 * tint, the multiplier label and the timed decorations on the menu. Each test starts from a
 * freshly opened game with cleared PlayerPrefs, so any saved score a check needs is written by the
 * test itself. The frame counts after each command give tweens and physics time to settle before
 * the asserts read positions, scales and alphas.
 */
using DG.Tweening;
using UnityEngine;
using Xunit;

public class ControlTests : Play
{
	[Fact]
	public void BackNextAndResetMoveBetweenJumps()
	{
		// Back from the first jump of level 2 is expected to go to jump 10 of level 1, the last
		// jump of the level before.
		StartJump(2, 1);
		Run("click _manager Game.BackButton", "frames 2");
		Assert.Equal(1, Game.Level);
		Assert.Equal(10, Game.JumpNumber);
		Assert.True(Obj("L1F10").activeSelf);
		Run("click _manager Game.BackButton", "frames 2");
		Assert.Equal(9, Game.JumpNumber);
		// With fresh prefs the forward button stays disabled on jump 9, and Next then leaves the
		// jump number unchanged.
		Run("click _manager Game.ButtonCheckForward");
		Assert.False(Game.ForwardJumpButton.interactable);
		Run("click _manager Game.NextButton", "frames 2");
		Assert.Equal(9, Game.JumpNumber);
		PlayerPrefs.SetInt("L1J9", 300);
		PlayerPrefs.SetInt("L1J10", 0);
		// Only after the saved entries for jumps 9 and 10 are written does ButtonCheckForward make
		// the forward button interactable, so the next Next reaches jump 10.
		Run("click _manager Game.ButtonCheckForward");
		Assert.True(Game.ForwardJumpButton.interactable);
		Run("click _manager Game.NextButton", "frames 2");
		Assert.Equal(10, Game.JumpNumber);
		Assert.Equal(Obj("L1S10").transform.position, Obj("Player(Clone)").transform.position);
		for (int i = 0; i < 9; i++) Run("click _manager Game.BackButton", "frames 1");
		// The player is kept here so that Assert.False can use Unity's destroyed-object check to
		// show the last Back replaced it with a new clone at L1S1.
		Jump first = Player;
		Run("click _manager Game.BackButton", "frames 2");
		Assert.Equal(1, Game.JumpNumber);
		Assert.False(first);
		Assert.Equal(Obj("L1S1").transform.position, Obj("Player(Clone)").transform.position);
		Steps(1);
		Run("click _manager Game.ResetJumpButton", "frames 2");
		Assert.Equal(0, Player.step);
		// SetUpButton moves level 1 to level 2, with L2F1 as the first finish, and a second press
		// brings it back to level 1.
		Run("click _manager Game.SetUpButton");
		Assert.Equal(2, Game.Level);
		Assert.Equal(Obj("L2F1"), Game.Finishes[0]);
		Run("click _manager Game.SetUpButton");
		Assert.Equal(1, Game.Level);
	}

	[Fact]
	public void SwitchingDirectionTurnsThePlayerAndItsSortingOrders()
	{
		StartJump(1, 1);
		Vector3 neck = Obj("NeckChest").transform.position;
		Run("click _manager Game.SwitchPlayerDirection", "frames 1");
		Assert.False(Player.facingRight);
		Assert.Equal(180f, Obj("NeckChest").transform.eulerAngles.y, 1);
		// Facing left shifts NeckChest by 0.1 in x, and switching back restores the original x, so
		// the shift is undone rather than added again.
		Assert.Equal(neck.x + 0.1f, Obj("NeckChest").transform.position.x, 3);
		Assert.Equal(17, Player.backhandsp.sortingOrder);
		Assert.Equal(1, Player.frontforearmsp.sortingOrder);
		// Quaternion == in Unity compares with a small tolerance, so the rigidbody rotation need
		// not match bit for bit.
		Assert.True(Player.frontFoot.GetComponent<Rigidbody>().rotation == Quaternion.Euler(0, 180, 0));
		Run("click _manager Game.SwitchPlayerDirection", "frames 1");
		Assert.True(Player.facingRight);
		Assert.Equal(1, Player.backhandsp.sortingOrder);
		Assert.Equal(neck.x, Obj("NeckChest").transform.position.x, 3);
	}

	[Fact]
	public void CamerasFollowAndTheSkyIsTintedByLevel()
	{
		Run("frames 100");
		Assert.Equal(Obj("Monolith").transform.position.y, Obj("FollowCamera").transform.position.y, 1);
		StartJump(4, 1);
		Assert.False(Obj("MenuPlayer"));
		Run("frames 300");
		Vector3 camera = Obj("MainCamera").transform.position;
		// Precision 0 compares values rounded to whole units, so the camera only needs to sit near
		// the midpoint between MidBody and the finish.
		Assert.Equal((Obj("MidBody").transform.position.x + Obj("L4F1").transform.position.x) / 2f, camera.x, 0);
		Assert.Equal(-11.35f, camera.z, 0.05f);
		Color tint = RenderSettings.skybox.GetColor("_Tint");
		Assert.Equal(0xCA / 255f, tint.r, 3);
		Assert.Equal(0x41 / 255f, tint.g, 3);
		// After the crash the camera is expected 4 units nearer in z, at -7.35 instead of -11.35,
		// and centred on MidBody alone.
		Run("velocity NeckChest 0 -4 0", "hit Head 0 -12 0", "frames 300");
		Assert.Equal(-7.35f, Obj("MainCamera").transform.position.z, 0.05f);
		Assert.Equal(Obj("MidBody").transform.position.x, Obj("MainCamera").transform.position.x, 0);
		Run("click _manager Game.HomeButton", "frames 110");
		// Three Backs browse from the level 4 panel to panel 1, where L1J1 can be clicked, and the
		// tint then takes level 1's value.
		for (int i = 0; i < 3; i++) Run("click Menu MenuButtons.BackLevelPanel", "frames 15");
		Run("click L1J1 JumpPrefab.StartLevelAtJump", "frames 160");
		Assert.Equal(0x7F / 255f, RenderSettings.skybox.GetColor("_Tint").r, 3);
	}

	[Fact]
	public void MultiplierLabelPunchesAndResets()
	{
		StartJump(1, 1);
		Game.scoreMultiplier = 2.5f;
		// After the reset, 10 frames are too few for the label's scale to settle, which shows the
		// punch is running.
		Run("frames 30", "click _manager Game.resetmultiplier", "frames 10");
		Assert.Equal(1f, Game.scoreMultiplier);
		Assert.Equal("1X", Label("MultiplierLabel"));
		Assert.NotEqual(Vector3.one, Obj("MultiplierLabel").transform.localScale);
		Game.scoreMultiplier = 2.5f;
		Run("frames 50", "click _manager Game.addtomultiplier", "frames 10");
		Assert.Equal("2.5X", Label("MultiplierLabel"));
		Assert.NotEqual(Vector3.one, Obj("MultiplierLabel").transform.localScale);
		// One hundred frames after a reset the label's scale is back to exactly Vector3.one.
		Run("click _manager Game.resetmultiplier", "frames 100");
		Assert.Equal(Vector3.one, Obj("MultiplierLabel").transform.localScale);
	}

	[Fact]
	public void DecorationsDropSlideTurnAndFade()
	{
		Run("frames 1");
		// After one frame the decorations sit at their start: DropIn 600 up, DropIn3 600 to the
		// side and transparent, and the beam hidden.
		Assert.Equal(600f, Obj("DropIn").transform.localPosition.y, 3);
		Assert.Equal(600f, Obj("DropIn3").transform.localPosition.x, 3);
		Assert.Equal(0f, Obj("DropIn3").GetComponent<TMPro.TextMeshProUGUI>().color.a, 3);
		Assert.Equal(0f, Obj("Beam").GetComponent<CanvasGroup>().alpha, 3);
		Run("frames 49");
		Assert.Equal(0f, Obj("DropIn2").transform.localPosition.y, 3);
		Assert.Equal(2f, Obj("DropIn2").transform.eulerAngles.z, 1);
		Run("frames 75");
		Assert.Equal(0f, Obj("DropIn").transform.localPosition.y, 3);
		Assert.Equal(2f, Obj("DropIn").transform.eulerAngles.z, 1);
		Assert.Equal(0f, Obj("DropIn3").transform.localPosition.x, 3);
		Assert.Equal(1f, Obj("DropIn3").GetComponent<TMPro.TextMeshProUGUI>().color.a, 3);
		// eulerAngles reports z in 0 to 360, so a value above 300 means the beam has tilted a
		// little the negative way.
		Assert.True(Obj("Beam").transform.eulerAngles.z > 300f);
		Run("frames 76");
		Assert.Equal(1f, Obj("Beam").GetComponent<CanvasGroup>().alpha, 3);
		Assert.NotEqual(0f, Obj("DropIn2").transform.localPosition.x);
		Run("frames 100");
		// By frame 301 the beam has begun fading again, with an alpha strictly between the full 1
		// seen at frame 201 and 0.99.
		Assert.InRange(Obj("Beam").GetComponent<CanvasGroup>().alpha, 0.5f, 0.99f);
	}
}
