/*
 * Cycles both trick buttons and checks that move2Num never equals move1Num + 1 and that each
 * sprite follows its index, with move1's offset by one.
 */
using Xunit;

public class TrickButtonTests : Play
{
	[Fact]
	public void TrickButtonsCycleAndNeverSelectTheSameTrick()
	{
		StartJump(1, 1);
		string seen1 = "", seen2 = "";
		for (int i = 0; i < 6; i++)
		{
			Run("click _manager Game.MoveButton1");
			seen1 += Game.move1Num;
			Assert.NotEqual(Game.move1Num + 1, Game.move2Num);
			Assert.Equal(Game.trickbuttonSprites[Game.move1Num + 1], Game.move1Image.sprite);
		}
		Assert.Equal("123401", seen1);
		Run("click _manager Game.MoveButton1");
		for (int i = 0; i < 6; i++)
		{
			Run("click _manager Game.MoveButton2");
			seen2 += Game.move2Num;
			Assert.NotEqual(Game.move1Num + 1, Game.move2Num);
			Assert.Equal(Game.trickbuttonSprites[Game.move2Num], Game.move2Image.sprite);
		}
		// The extra click leaves move1Num at 2, so move2 skips 3 and runs 1, 2, 4, 5, then wraps
		// to 0.
		Assert.Equal("124501", seen2);
	}
}
