/*
 * Checks the jump itself: each space press moves Player.step through poses with their labels and
 * sounds, and flips and tricks add to jumpScore and the combo label. The other checks cover the
 * upper-arm targets, landing springs and the crash. A flip is played by typing LowerBody z angles
 * a quarter turn at a time with one frame between them, so the game sees every quarter of the
 * turn; the expected labels and scores follow from those sequences.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JumpTests : Play
{
	[Fact]
	public void JumpStepsThroughItsPosesWithSounds()
	{
		// A space press before any jump has started is only checked to be echoed and, through Run,
		// to throw nothing.
		Assert.Contains("key", Run("key space", "frames 1"));
		StartJump(1, 1);
		string output = Steps(1);
		Assert.Equal(1, Player.step);
		// After the first step, the switch button and both trick buttons are locked, and no sound
		// has played yet.
		Assert.False(Game.switchButton.interactable || Game.move1.interactable || Game.move2.interactable);
		Assert.DoesNotContain("[sound] Sounds", output);
		Run("frames 40");
		Assert.True(Player.frontFemur.targetRotation == Quaternion.Euler(-95, 0, 0));
		Assert.True(Player.frontCalf.targetRotation == Quaternion.Euler(125, 0, 0));
		output = Steps(1);
		Assert.Contains("Jump", output);
		// The "jump" sound comes with the second step, not the first.
		Assert.Contains("[sound] Sounds: jump", output);
		Run("frames 40");
		Assert.True(Player.frontUpperarm.targetRotation == Quaternion.Euler(-170, 0, 0));
		Assert.Contains("Tuck", Steps(1));
		Assert.Contains("Release", Steps(1));
		Assert.Equal(5, Player.step);
		Assert.Contains("[sound] Sounds: wave", Steps(1));
	}

	[Fact]
	public void UpperArmsTurnThroughTheHalfwayToEachPose()
	{
		StartJump(1, 1);
		Run("turn FrontUpperarm 340");
		Steps(1);
		// Turned to 340, the arm reads 20 after one step and 10 after two more, so the value
		// halves between these poses.
		Assert.Equal(20f, Player.newrotFrontUpperArm12, 2);
		Steps(2);
		Assert.Equal(10f, Player.newrotFrontUpperArm12, 2);
	}

	[Fact]
	public void ScoreCountsFlipsAndTricks()
	{
		StartJump(1, 1);
		// One press of MoveButton2 picks the trick that three steps later labels the combo "Tuck",
		// worth 90 to 100 points.
		Run("click _manager Game.MoveButton2");
		Steps(3);
		Assert.Equal("Tuck", Label("ComboLabel"));
		Assert.InRange(Game.jumpScore, 90f, 100f);
		Steps(1);
		// Three quarter turns, 90, 180 and 270, are enough to count a backflip, which lifts the
		// score into 380 to 400.
		Run("turn LowerBody 90", "frames 1", "turn LowerBody 180", "frames 1", "turn LowerBody 270", "frames 1");
		Assert.Equal("Tuck + Pike BackFlip", Label("ComboLabel"));
		Assert.Equal(Mathf.RoundToInt(Game.jumpScore).ToString(), Label("ScoreLabel"));
		Assert.InRange(Game.jumpScore, 380f, 400f);
	}

	[Fact]
	public void FlipsScoreByDirectionAndCount()
	{
		StartJump(1, 1);
		Steps(2);
		// Starting from 0, the first three quarters make one backflip and the next four another,
		// giving a Double. The label's leading space is part of the expected text.
		foreach (int z in new[] { 90, 180, 270, 0, 90, 180, 270 }) Run("turn LowerBody " + z, "frames 1");
		Assert.Equal(" Double Backflip", Label("ComboLabel"));
		Assert.Equal("500", Label("ScoreLabel"));
		foreach (int z in new[] { 0, 90, 180, 270 }) Run("turn LowerBody " + z, "frames 1");
		Assert.Equal(" Triple Backflip", Label("ComboLabel"));
		// A third full turn adds 1000 points in either direction: 500 to 1500 backwards and 700 to
		// 1700 forwards.
		Assert.Equal("1500", Label("ScoreLabel"));
		Run("click _manager Game.ResetJumpButton", "frames 2");
		Steps(2);
		// Falling angles turn the body the other way, so the same count of quarters scores a
		// Frontflip instead.
		foreach (int z in new[] { 270, 180, 90, 0, 270, 180, 90 }) Run("turn LowerBody " + z, "frames 1");
		Assert.Equal(" Double Frontflip", Label("ComboLabel"));
		Assert.Equal("700", Label("ScoreLabel"));
		foreach (int z in new[] { 0, 270, 180, 90 }) Run("turn LowerBody " + z, "frames 1");
		Assert.Equal(" Triple Frontflip", Label("ComboLabel"));
		Assert.Equal("1700", Label("ScoreLabel"));
	}

	[Fact]
	public void LandingUprightSetsTheLandingSprings()
	{
		StartJump(1, 1);
		FlipAndRelease();
		// A front-foot hit at LowerBody 0 gives no land sound and leaves isLanding false, while a
		// back-foot hit at 350 starts the landing and sets the stiffer springs.
		Assert.DoesNotContain("[sound] Sounds: land", Run("turn LowerBody 0", "hit FrontFoot 0 -3 0"));
		Assert.False(Player.isLanding);
		Assert.Contains("[sound] Sounds: land", Run("turn LowerBody 350", "hit BackFoot 0 -3 0"));
		Assert.True(Player.isLanding);
		Assert.Equal(160f, Player.frontFoot.angularXDrive.positionSpring);
		Assert.Equal(250f, Player.lowerBody.angularXDrive.positionSpring);
		// Moving sideways while the front foot falls is expected to print "Release Again" within
		// one frame, go back to step 5 and end the landing.
		Assert.Contains("Release Again", Run("velocity NeckChest 1 0 0", "velocity FrontFoot 0 -5 0", "frames 1"));
		Assert.Equal(5, Player.step);
		Assert.False(Player.isLanding);
	}

	[Fact]
	public void CrashGoesLimpCountsAFlopAndRestartsAtRest()
	{
		StartJump(1, 1);
		Steps(2);
		Run("turn LowerBody 270", "frames 1", "turn LowerBody 180", "frames 1", "turn LowerBody 90", "frames 1");
		Vector3 rig = Obj("CameraRig").transform.position;
		// The neck is already falling when the head is hit hard; this one crash counts a single
		// flop and returns control to the trick buttons.
		string output = Run("velocity NeckChest 0 -4 0", "hit Head 0 -12 0", "frames 10");
		Assert.Equal(1, PlayerPrefs.GetInt("Flops"));
		Assert.True(Game.move1.interactable && Game.move2.interactable);
		Assert.Equal("", Label("ScoreLabel"));
		// A spring of 0.5 on the femur is the limp state the test name refers to.
		Assert.Equal(0.5f, Player.frontFemur.angularXDrive.positionSpring);
		Assert.InRange(Game.comboLabel.color.g, 0f, 0.5f);
		Assert.NotEqual(rig, Obj("CameraRig").transform.position);
		Assert.NotNull(Obj("Head").GetComponentsInChildren<ParticleSystem>().FirstOrDefault());
		Assert.True(Obj("HitRayParticle(Clone)").GetComponent<ParticleSystem>().isPlaying);
		Assert.Contains("[sound] Sounds: hit 0.60", output);
		Assert.Contains("[sound] Sounds: grunt 0.40", output);
		// A second head hit during the same crash plays no grunt and leaves Flops at 1.
		Assert.DoesNotContain("grunt", Run("hit Head 4 0 0"));
		Assert.Equal(1, PlayerPrefs.GetInt("Flops"));
		Run("frames 100");
		Assert.Equal(rig, Obj("CameraRig").transform.position);
		Assert.Equal("", Label("ComboLabel"));
		Assert.False(Obj("HitRayParticle(Clone)"));
		// The multiplier is set to 2 first, so the 1 read after the restart shows that the restart
		// reset it.
		Game.scoreMultiplier = 2f;
		Jump crashed = Player;
		// Stopping the neck for one frame ends the crash: the crashed player is destroyed and a
		// new one is spawned.
		Run("velocity NeckChest 0 0 0", "frames 1");
		Assert.False(crashed);
		Assert.False(Player.isCrashing);
		Assert.True(Game.switchButton.interactable);
		Assert.Equal(1f, Game.scoreMultiplier);
		Steps(2);
		Run("turn LowerBody 270", "frames 1", "turn LowerBody 180", "frames 1", "turn LowerBody 90", "frames 1");
		Assert.Equal(" Frontflip", Label("ComboLabel"));
	}
}
