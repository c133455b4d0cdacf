using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	[Fact]
	public void PlayerLandsAndWalksRunsJumpsAndLooks()
	{
		Play play = new Play(1).Run("wait 30");
		Assert.Equal(1, Play.Player.y, 2);
		Assert.Contains("Player at (0.00, 1.00, 0.00)", play.Show());

		play.Run("hold w 12");
		float walked = Play.Player.z;
		play.Run("hold left shift+w 12");
		Assert.True(Play.Player.z - walked > walked * 1.4f, "running is faster than walking");

		play.Run("key space", "wait 10");
		Assert.True(Play.Player.y > 2);
		play.Run("wait 90");
		Assert.Equal(1, Play.Player.y, 2);

		play.Run("look 450 0");
		Assert.Equal(90, GameObject.Find("Player").transform.eulerAngles.y, 1);
		float x = Play.Player.x;
		play.Run("hold w 6");
		Assert.True(Play.Player.x > x + 0.5f, "walks where the player looks");
	}

	[Fact]
	public void CollectingBanksPointsAndTwoBallsAtOnceMakeACombo()
	{
		Play play = new Play(1).Run("wait 30", "hold w 25");
		Assert.Equal("1/3", Play.Text("collected"));
		Assert.Equal("100", Play.Text("highscore"));

		play.Run("hold w 45");
		Assert.Equal("3/3", Play.Text("collected"));
		Assert.Equal("400", Play.Text("highscore"));
		Assert.Contains("sound played: Player player 15", play.output.ToString());
	}

	[Fact]
	public void TrapCostsTwentyAndNoPointsLeftRestartsTheLevel()
	{
		Play play = new Play(1).Run("wait 30", "hold w 25", "hold a 40");
		Assert.Equal("80", Play.Text("highscore"));
		Assert.Equal("-20", Play.Text("damageDealtText"));

		play = new Play(1).Run("wait 30", "look -193 0", "hold w 40");
		Assert.Equal(2, play.output.ToString().Split("scene 1 loaded").Length - 1);
	}
}
