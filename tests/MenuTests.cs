/*
 * Tests drive the main menu scene through Play, which feeds text commands to the game, collects
 * its log and fails on any logged exception. Assertions read UI components found by GameObject
 * name, the text printed by the "show" command, and the save file. Each test starts with a new
 * temporary save folder. Persistence tests start a second Play on the first one's folder so it
 * reads what the first run saved.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Looks up the GameObject named by level and returns isAllowed() from its sizefit component.
	/// </summary>
	static bool allowed(string level) { return Play.Get<sizefit>(level).isAllowed(); }

	[Fact]
	public void FirstStartWritesTheSaveFileWithDefaults()
	{
		// A fresh folder means this save file is the one written on first start.
		string save = new Play().SaveFile();
		Assert.Contains("\"openedLevels\":1", save);
		// The array must match the defaults exactly, in this order.
		Assert.Contains("\"one\":[100,200,280,375,400]", save);
		Assert.Contains("\"playerName\":\"No Name\"", save);
	}

	[Fact]
	public void PlayOpensTheLevelScreenAndBackReturns()
	{
		Play play = new Play();
		string menu = play.Show();
		// Show returns only the output of its own "show" command, so earlier screens can't satisfy
		// these checks.
		foreach (string label in new[] { "PLAY", "OPTIONS", "RESET", "EXIT" }) Assert.Contains("\"" + label + "\"", menu);
		Assert.Contains("text field (x:1700, y:20, width:200, height:20) \"No Name\"", menu);
		play.Run("click buttonPlay", "wait 2");
		Assert.True(Play.Get<Canvas>("LevelCanvas").enabled);
		Assert.False(Play.Get<Canvas>("MenuCanvas").enabled);
		Assert.Contains("\"LEVEL 5\"", play.Show());
		play.Run("click back", "wait 2");
		Assert.True(Play.Get<Canvas>("MenuCanvas").enabled);
		Assert.DoesNotContain("\"LEVEL 1\"", play.Show());
	}

	[Fact]
	public void LockedLevelsAreGreyAndChoosingAnOpenOneFadesToIt()
	{
		Play play = new Play().Run("click buttonPlay", "wait 2");
		Assert.True(allowed("Level1"));
		Assert.False(allowed("Level2"));
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.2f), Play.Get<Image>("Level2").color);
		// Level2 is locked, so 70 waits, as many as the Level1 fade below takes in total, must
		// still leave scene 0 loaded.
		play.Run("click Level2", "wait 70");
		Assert.Equal(0, Application.loadedLevel);
		play.Run("click Level1", "wait 30");
		// The range tolerates frame timing while the fade is about halfway.
		Assert.InRange(Play.Get<Image>("whiteScreen").color.a, 0.3f, 0.7f);
		play.Run("wait 40");
		Assert.Contains("scene 1 loaded", play.output.ToString());
	}

	[Fact]
	public void LevelButtonsShowTheBestScoreAndItsBulbs()
	{
		string folder = new Play().folder, file = Directory.GetFiles(folder, "*.dat")[0];
		// Rewrites the first maxHighscore entry from 0 to 175; the second Play on the same folder
		// then loads this edited save.
		File.WriteAllText(file, File.ReadAllText(file).Replace("\"maxHighscore\":[0", "\"maxHighscore\":[175"));
		new Play(0, folder).Run("click buttonPlay", "wait 2");
		Transform level1 = GameObject.Find("Level1").transform;
		Assert.Equal("175", level1.Find("bestScore").GetComponent<Text>().text);
		Transform bulbs = level1.Find("bulbs");
		Assert.Equal(1, bulbs.Find("lightbulbBackground2").GetChild(0).localScale.y);
		// Compared to 3 decimal places: the third bulb is half filled, while the second is full
		// and alone shows its thunder image.
		Assert.Equal(0.5f, bulbs.Find("lightbulbBackground3").GetChild(0).localScale.y, 3);
		Assert.True(bulbs.Find("lightbulb2_thunder").GetComponent<Image>().enabled);
		Assert.False(bulbs.Find("lightbulb3_thunder").GetComponent<Image>().enabled);
	}

	[Fact]
	public void NameBoxTakesTypingAfterAClickAndTheNameIsSavedWhenALevelStarts()
	{
		// Backspace removes the last typed letter, so "Zedd" leaves "Zed" appended to the default
		// name.
		Play play = new Play().Run("move 1800 1050", "click", "type Zedd", "key backspace");
		Assert.Equal("No NameZed", Play.Get<NameField>("TextField").stringToEdit);
		// Once the level screen is open, typed keys must no longer reach the name field.
		play.Run("click buttonPlay", "type q");
		Assert.Equal("No NameZed", Play.Get<NameField>("TextField").stringToEdit);
		play.Run("wait 2", "click Level1");
		Assert.Contains("\"playerName\":\"No NameZed\"", play.SaveFile());
	}

	[Fact]
	public void CheatOpensEveryLevelAndTheProgressIsKeptForTheNextRun()
	{
		// Typing "cgl" on the menu unlocks every level before the level screen is opened.
		Play play = new Play().Run("type cgl", "click buttonPlay", "wait 2");
		Assert.True(allowed("Level5"));
		new Play(0, play.folder).Run("click buttonPlay", "wait 2");
		Assert.True(allowed("Level5"));
	}

	[Fact]
	public void ResetForgetsTheProgress()
	{
		Play play = new Play().Run("type cgl", "click buttonReset", "wait 1");
		// The trailing comma pins the value to exactly 1, so a count such as 10 would not match.
		Assert.Contains("\"openedLevels\":1,", play.SaveFile());
		play.Run("click buttonPlay", "wait 2");
		Assert.False(allowed("Level2"));
	}

	[Fact]
	public void OptionsOpensThePauseMenuAndExitQuits()
	{
		Play play = new Play().Run("click buttonOptions", "wait 1");
		Assert.True(Play.Get<Canvas>("PauseCanvas").enabled);
		Assert.Equal(0, Time.timeScale);
		string menu = play.Show();
		Assert.Contains("\"RESUME\"", menu);
		// Only the text from "RESUME" on is searched, so an EXIT label earlier in the same view
		// doesn't count.
		Assert.DoesNotContain("\"EXIT\"", menu.Substring(menu.IndexOf("\"RESUME\"")));
		play.Run("click Resume", "wait 1", "click buttonExit");
		Assert.True(Host.quit);
		Assert.Contains("quit", play.output.ToString());
	}

	[Fact]
	public void FeedbackLinkOpensTheWebsite()
	{
		Assert.Contains("URL opened: http://feedback.example/comments/", new Play().Run("click feedback").output.ToString());
	}
}
