/*
 * Plays levels frame by frame through the Play driver, feeding it scripted input such as idle
 * waits, held and tapped keys, mouse looks and clicks, and then checks what the game did. Results
 * are read from the player's position, from components found by object name, from the logged
 * output and from the save file. Scene loads are counted by how often "scene N loaded" appears in
 * that output. Two tests swap scene 1 through Host.RegisterScene and reload it with "key r", and
 * two edit the .dat save in a folder before starting a Play there.
 */
using System;
using System.IO;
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
		// Running must gain more than 1.4 times the walking distance in the same 12 frames: if
		// walking covered 3 units, the next 12 frames must add more than 4.2.
		Assert.True(Play.Player.z - walked > walked * 1.4f, "running is faster than walking");

		play.Run("key space", "wait 10");
		Assert.True(Play.Player.y > 2);
		play.Run("wait 90");
		Assert.Equal(1, Play.Player.y, 2);

		// The test expects a look of 450 across to turn the player to 90 degrees, so the forward
		// walk that follows must go along +x.
		play.Run("look 450 0");
		Assert.Equal(90, GameObject.Find("Player").transform.eulerAngles.y, 1);
		float x = Play.Player.x;
		play.Run("hold w 6");
		Assert.True(Play.Player.x > x + 0.5f, "walks where the player looks");
	}

	[Fact]
	public void ACameraNotTaggedMainIsFoundUnderThePlayer()
	{
		Play play = new Play(1);
		// The replacement scene builds the usual level and then untags its camera; "key r" below
		// reloads scene 1 so that this version is the one played.
		Host.RegisterScene(1, () => { Scenes.Level(); GameObject.Find("MainCamera").tag = "Untagged"; });
		play.Run("key r", "wait 30", "look 0 -450");
		Assert.True(GameObject.Find("MainCamera").transform.forward.y < -0.9f, "the mouse turns that camera");
	}

	[Fact]
	public void CollectingBanksPointsAndTwoBallsAtOnceMakeACombo()
	{
		Play play = new Play(1).Run("wait 30", "hold w 25");
		Assert.Equal("1/3", Play.Text("collected"));
		Assert.Equal("100", Play.Text("highscore"));
		play.Run("hold s 20", "hold w 20");
		Assert.Equal("1/3", Play.Text("collected"));

		play.Run("hold w 45");
		Assert.Equal("3/3", Play.Text("collected"));
		// The first collection gave 100, and the last two, taken together, add 300; this is the
		// combo the test name refers to.
		Assert.Equal("400", Play.Text("highscore"));
		Assert.Contains("sound played: Player player 15", play.output.ToString());
	}

	[Fact]
	public void TrapCostsTwentyAndNoPointsLeftRestartsTheLevel()
	{
		Play play = new Play(1).Run("wait 30", "hold w 25", "hold a 40");
		Assert.Equal("80", Play.Text("highscore"));
		Assert.Equal("-20", Play.Text("damageDealtText"));

		// A fresh run turned toward the trap walks into it with no points, so scene 1 must be
		// loaded twice: once at the start and once on restart.
		play = new Play(1).Run("wait 30", "look -193 0", "hold w 40");
		Assert.Equal(2, play.output.ToString().Split("scene 1 loaded").Length - 1);
	}

	/// <summary>
	/// Split yields one more piece than there are matches, so subtracting 1 counts the loads of
	/// that scene; a start plus one restart gives 2.
	/// </summary>
	static int loads(Play play, int scene) { return play.output.ToString().Split("scene " + scene + " loaded").Length - 1; }

	[Fact]
	public void SlingNeedsALookAtTheGroundThenChargesLaunchesRechargesAndLands()
	{
		// Clicking for three frames while looking level gets a red cursor circle and the
		// ground-jump hint, which must be gone two frames later.
		Play play = new Play(1).Run("wait 30").Frames(3, "mouse 0");
		Assert.Equal(Color.red, Play.Get<SpriteRenderer>("cursorCircle").color);
		Assert.True(Play.Get<Text>("groundJumpHint").enabled);
		play.Frames(2);
		Assert.False(Play.Get<Text>("groundJumpHint").enabled);

		// Looking down and holding the button for 40 frames charges the sling, which the test
		// reads from a widened field of view and from the second music source fading in.
		play.Run("look 0 -450").Frames(40, "mouse 0");
		Assert.True(Play.Get<Camera>("MainCamera").fieldOfView > 83);
		Assert.True(GameObject.Find("BackgroundMusic").GetComponents<AudioSource>()[1].volume > 0.1f, "the sling music fades in");
		play.Look(0, 600, "mouse 0").Frames(25);
		Assert.True(Play.Player.y > 5 && Play.Player.z > 10, "launched up and ahead");

		Transform bar = GameObject.Find("powerbar").transform;
		float power = bar.localScale.x;
		play.Frames(35, "mouse 1");
		Assert.True(bar.localScale.x > power + 0.08f, "recharging while falling");
		play.Frames(60);
		Assert.Equal(1, Play.Player.y, 2);
		Assert.Equal(2, play.output.ToString().Split("Player player 0\n").Length - 1);
	}

	[Fact]
	public void WallJumpInTheWindowAfterSlingingIntoAWall()
	{
		Play play = new Play(1).Run("wait 30", "look 0 -450").Frames(40, "mouse 0").Look(450, 600, "mouse 0");
		Color orange = new Color(1, 172 / 255f, 22 / 255f);
		// Polls up to 20 frames for the orange cursor; Color == accepts only a squared difference
		// under 1e-10, so the channels must match within float rounding.
		for (int i = 0; i < 20 && Play.Get<Image>("cursor").color != orange; i++) play.Frames(1);
		Assert.Equal(orange, Play.Get<Image>("cursor").color);
		Vector3 atWall = Play.Player;
		play.Frames(1, "space").Frames(10);
		Assert.True(Play.Player.y > atWall.y + 1 && Play.Player.x < atWall.x, "jumped up and off the wall");
	}

	[Fact]
	public void EnemyBallChargesWhenThePlayerComesNearThenDashesAndHits()
	{
		Play play = new Play(1).Run("wait 30", "hold s 60");
		Assert.Equal(new Color(1, 1, 0), Play.Get<Renderer>("EnemyBall").material.color);
		// The loop gives the ball up to 130 frames to leave yellow, and the test expects dark red
		// next; 30 frames after that, the hit must have reloaded scene 1.
		for (int i = 0; i < 130 && Play.Get<Renderer>("EnemyBall").material.color == new Color(1, 1, 0); i++) play.Frames(1);
		Assert.Equal(new Color(0.5f, 0, 0), Play.Get<Renderer>("EnemyBall").material.color);
		play.Run("wait 30");
		Assert.Equal(2, loads(play, 1));
	}

	[Fact]
	public void AnEnemyBallWalledInOnAllSidesStillDashes()
	{
		Play play = new Play(1);
		Host.RegisterScene(1, () =>
		{
			Scenes.Level();
			GameObject.Find("Player").transform.position = new Vector3(0, 2, -12);
			// Walls box in the ball at (0, 1, -15) and the player, and one stands between them.
			foreach (var (at, size) in new[] { (new Vector3(0, 2, -13.5f), new Vector3(4, 4, 0.2f)), (new Vector3(0, 2, -7), new Vector3(16, 4, 1)),
				(new Vector3(0, 2, -23), new Vector3(16, 4, 1)), (new Vector3(8, 2, -15), new Vector3(1, 4, 16)), (new Vector3(-8, 2, -15), new Vector3(1, 4, 16)) })
			{
				GameObject wall = new GameObject("wall") { tag = "platform" };
				wall.transform.position = at;
				wall.AddComponent<BoxCollider>().size = size;
			}
		});
		// "key r" reloads scene 1 with the walls in place, and 160 frames give the boxed-in ball
		// time to change colour.
		play.Run("key r", "wait 160");
		Assert.Equal(new Color(0.5f, 0, 0), Play.Get<Renderer>("EnemyBall").material.color);
	}

	[Fact]
	public void AllCollectedEndsTheLevelUnlocksTheNextAndEnterGoesOn()
	{
		Play play = new Play(1).Run("wait 30", "hold w 70");
		Assert.Equal("INCREDIBLE! \n PRESS -ENTER- TO CONTINUE", Play.Text("nextLevel"));
		Assert.Contains("\"openedLevels\":2,\"maxHighscore\":[400,", play.SaveFile());
		play.Run("key return");
		Assert.Equal(1, loads(play, 2));
	}

	[Fact]
	public void RankListShowsTheLeaderboardAndTakesTheFinishedScoreInPlace()
	{
		// A Play with no level is made only for its folder, whose first .dat save is edited before
		// a Play starts there; each Replace targets the opening of a JSON array, so only its first
		// entry changes, e.g. "rankPoints0":[0 becomes "rankPoints0":[500.
		string folder = new Play().folder, file = Directory.GetFiles(folder, "*.dat")[0];
		File.WriteAllText(file, File.ReadAllText(file).Replace("\"rankName0\":[\"\"", "\"rankName0\":[\"Ann\"").Replace("\"rankName1\":[\"\"", "\"rankName1\":[\"Bob\"")
			.Replace("\"rankPoints0\":[0", "\"rankPoints0\":[500").Replace("\"rankPoints1\":[0", "\"rankPoints1\":[300"));
		Play play = new Play(1, folder).Run("wait 30");
		Assert.Equal("1. Ann 500\n2. Bob 300\n3.  0\n4.  0\n5.  0\n", Play.Text("RankList"));
		play.Run("hold w 70");
		// The finished 400 goes between 500 and 300, and Bob moves from second to third place,
		// both in the list and in the save.
		Assert.Equal("1. Ann 500\n2. No Name 400\n3. Bob 300\n4.  0\n5.  0\n", Play.Text("RankList"));
		Assert.Contains("\"rankName1\":[\"No Name\",\"\",\"\",\"\",\"\"],\"rankName2\":[\"Bob\"", play.SaveFile());
	}

	[Fact]
	public void ATieRanksBelowAndALowerScoreKeepsTheBestScore()
	{
		string folder = new Play().folder, file = Directory.GetFiles(folder, "*.dat")[0];
		File.WriteAllText(file, File.ReadAllText(file).Replace("\"rankName0\":[\"\"", "\"rankName0\":[\"Ann\"").Replace("\"rankPoints0\":[0", "\"rankPoints0\":[400")
			.Replace("\"maxHighscore\":[0", "\"maxHighscore\":[500"));
		Play play = new Play(1, folder).Run("wait 30", "hold w 70");
		// A score equal to an existing one ranks below it, and 400 does not replace the stored
		// best of 500.
		Assert.StartsWith("1. Ann 400\n2. No Name 400\n", Play.Text("RankList"));
		Assert.Contains("\"maxHighscore\":[500,", play.SaveFile());
	}

	[Fact]
	public void TheLastLevelSaysDoneAndEnterReturnsToTheMenu()
	{
		Play play = new Play(5).Run("wait 30", "hold w 70");
		Assert.StartsWith("LEVEL DONE!\n YOU HAVE COLLECTED ENOUGH ENERGY", Play.Text("nextLevel"));
		play.Run("key return");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void HudShowsScoreAndFillsTheBulbs()
	{
		Play play = new Play(1).Run("wait 30");
		// The first bulb starts empty (localScale.y 0), fills to 1 after one collection and lights
		// only its own thunder icon.
		Assert.Equal(0, GameObject.Find("lightbulbFillOne").transform.localScale.y);
		Assert.False(Play.Get<Image>("lightbulb_thunder").enabled);
		play.Run("hold w 25");
		Assert.Contains("text highscore \"100\"", play.Show());
		Assert.Equal(1, GameObject.Find("lightbulbFillOne").transform.localScale.y);
		Assert.True(Play.Get<Image>("lightbulb_thunder").enabled);
		Assert.False(Play.Get<Image>("lightbulb2_thunder").enabled);
	}

	[Fact]
	public void ReleasingRRestartsTheLevel()
	{
		Play play = new Play(1).Run("wait 30", "hold w 10", "key r", "wait 30");
		Assert.Equal(2, loads(play, 1));
		Assert.Equal(0, Play.Player.z);
	}

	[Fact]
	public void FallingOffFadesTheMusicPlaysFallingSoundsAndTheBottomRestarts()
	{
		Play play = new Play(1).Run("wait 30", "hold a 130");
		// Polls up to 200 frames for the fall to pass y -46 before checking the faded music and
		// the two falling sounds; 60 more frames then let the bottom restart the level.
		for (int i = 0; i < 200 && Play.Player.y > -46; i++) play.Frames(1);
		Assert.True(GameObject.Find("BackgroundMusic").GetComponents<AudioSource>()[0].volume < 0.3f);
		Assert.Contains("sound played: Player player 12", play.output.ToString());
		Assert.Contains("sound played: Player player 13", play.output.ToString());
		play.Run("wait 60");
		Assert.Equal(2, loads(play, 1));
	}

	[Fact]
	public void TKeyShowsAndHidesTheTimer()
	{
		Play play = new Play(1).Run("wait 30", "key t", "wait 60");
		Assert.Equal("0:1", Play.Text("timer"));
		Assert.True(Play.Get<Image>("timerBox").enabled);
		play.Run("key t");
		Assert.Equal("", Play.Text("timer"));
		Assert.False(Play.Get<Image>("timerBox").enabled);
	}

	[Fact]
	public void PKeyWritesAScreenshotToTheDesktopAndShowsTheHint()
	{
		// HOME is pointed at a temporary folder with a Desktop subfolder so the screenshot lands
		// there; the finally block restores it because environment variables are shared by the
		// whole process.
		string home = Environment.GetEnvironmentVariable("HOME"), fake = Directory.CreateTempSubdirectory().FullName;
		Directory.CreateDirectory(fake + "/Desktop");
		Environment.SetEnvironmentVariable("HOME", fake);
		try
		{
			Play play = new Play(1).Run("wait 5").Frames(1, "p");
			Assert.True(Play.Get<Image>("flash").enabled);
			play.Frames(2);
			Assert.False(Play.Get<Image>("flash").enabled);
			Assert.Contains("text screenshotHint", play.Show());
			byte[] png = File.ReadAllBytes(Directory.GetFiles(fake + "/Desktop", "*.png")[0]);
			Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[..4]);
			play.Run("wait 200");
			Assert.DoesNotContain("text screenshotHint", play.Show());
		}
		finally
		{
			Environment.SetEnvironmentVariable("HOME", home);
		}
	}

	[Fact]
	public void HelpHintStaysThenFadesOutOverItsLastSecond()
	{
		Play play = new Play(1).Run("wait 30");
		Assert.True(Play.Get<Text>("HelpHint").color.a >= 1);
		play.Run("wait 180");
		Assert.InRange(Play.Get<Text>("HelpHint").color.a, 0.3f, 0.7f);
		play.Run("wait 60");
		Assert.True(Play.Get<Text>("HelpHint").color.a < 0.05f);
	}

	[Fact]
	public void DeactivatedEnergyBallHidesAndComesBackAfterTwoMinutes()
	{
		Play play = new Play(1).Run("wait 5");
		GameObject ball = GameObject.Find("RespawnBall");
		ball.SendMessage("deactivate", null);
		play.Run("wait 60");
		Assert.False(ball.GetComponent<SphereCollider>().enabled || ball.GetComponent<MeshRenderer>().enabled || ball.GetComponent<Light>().enabled);
		Assert.Equal(0, Play.Get<ParticleSystem>("EnergyParticles").maxParticles);
		// The particles return after the first 3600 frames, before the ball's collider, renderer
		// and light, which come back only after 3600 more.
		play.Run("wait 3600");
		Assert.Equal(1000, Play.Get<ParticleSystem>("EnergyParticles").maxParticles);
		play.Run("wait 3600");
		Assert.True(ball.GetComponent<SphereCollider>().enabled && ball.GetComponent<MeshRenderer>().enabled && ball.GetComponent<Light>().enabled);
	}

	[Fact]
	public void CloudsScrollAndCoinsTurnButNotWhilePaused()
	{
		Play play = new Play(1).Run("wait 60");
		float cloud = Play.Get<Renderer>("Cloud").material.textureOffsets["_MainTex"].x, coin = GameObject.Find("Coin").transform.eulerAngles.y;
		play.Run("wait 60");
		Assert.Equal(cloud + 0.01f, Play.Get<Renderer>("Cloud").material.textureOffsets["_MainTex"].x, 3);
		Assert.Equal(coin + 90, GameObject.Find("Coin").transform.eulerAngles.y, 1);
		play.Run("key escape", "wait 30");
		coin = GameObject.Find("Coin").transform.eulerAngles.y;
		play.Run("wait 30");
		Assert.Equal(coin, GameObject.Find("Coin").transform.eulerAngles.y);
	}
}
