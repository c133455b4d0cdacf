/*
 * Tests cover the in-game pause menu in scene 1, each starting from the paused state built by
 * paused(). They check time scale, canvases, cursor state, player position, audio volume, help
 * pages, the picture viewer and how often log lines appear.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PauseTests
{
	/// <summary>
	/// Starts in scene 1 and waits 30 before pressing escape, then 1 more so the pause menu is up.
	/// </summary>
	static Play paused() { return new Play(1).Run("wait 30", "key escape", "wait 1"); }

	[Fact]
	public void EscapePausesAndResumeGoesOn()
	{
		Play play = paused();
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Get<Canvas>("PauseCanvas").enabled);
		Assert.True(Cursor.visible);
		play.Run("hold w 10");
		// Time is stopped, so holding w does not move the player.
		Assert.Equal(0, Play.Player.z);
		play.Run("click Resume", "wait 2");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Play.Get<Canvas>("PauseCanvas").enabled);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		// The second escape closes the pause menu again, which the time scale and the missing
		// RESUME label confirm.
		play.Run("key r", "wait 30", "key escape", "wait 1", "key escape", "wait 1");
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("\"RESUME\"", play.Show());
		play.Run("key escape", "click Resume");
		// Splitting yields one piece more than the number of matches, so 3 means "Resume button 1"
		// was logged twice.
		Assert.Equal(3, play.output.ToString().Split("Resume button 1").Length);
	}

	[Fact]
	public void HelpPagesOpenAndGoBackAndExitLeavesForTheMenu()
	{
		Play play = paused().Run("click Help", "wait 1");
		Assert.Contains("\"CONTROLS\"", play.Show());
		play.Run("click Slinging", "wait 1");
		Assert.Contains("\"WALLJUMP\"", play.Show());
		play.Run("click SlingingBack", "wait 1", "click HelpBack", "wait 1");
		Assert.Contains("\"RESUME\"", play.Show());
		play.Run("click Exit", "wait 2");
		Assert.Equal(0, Application.loadedLevel);
		// Leaving for the menu must restore the time scale the pause had set to 0.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MuteSwitchesSoundAndMusicWithTheirLabels()
	{
		Play play = paused().Run("click MuteSound", "wait 1", "click MuteMusic", "wait 1");
		string view = play.Show();
		Assert.Contains("\"SOUND: OFF\"", view);
		Assert.Contains("\"MUSIC: OFF\"", view);
		Assert.All(GameObject.Find("BackgroundMusic").GetComponents<AudioSource>(), music => Assert.Equal(0, music.volume));
		// Equal counts before and after opening Help show the muted sound suppresses the click
		// sound.
		int sounds = play.output.ToString().Split("sound played").Length;
		play.Run("click Help", "wait 1");
		Assert.Equal(sounds, play.output.ToString().Split("sound played").Length);
		play.Run("click HelpBack", "wait 1", "click MuteMusic", "wait 1");
		Assert.Contains("\"MUSIC: ON\"", play.Show());
	}

	[Fact]
	public void PictureViewerStepsThroughThePicturesAndReturnsToItsPage()
	{
		Play play = paused().Run("click Help", "wait 1", "click Controls", "wait 1");
		Image viewer = Play.Get<Image>("HelpBackground");
		Assert.Equal("controls 1", viewer.sprite.name);
		Assert.DoesNotContain("\"UI\"", play.Show());
		// Together the three clicks leave the viewer on the second picture.
		play.Run("click", "rclick", "click", "wait 1");
		Assert.Equal("controls 2", viewer.sprite.name);
		// Clicking near the screen centre closes the viewer, clearing its sprite and showing the
		// page's labels again.
		play.Run("move 960 555", "click", "wait 1");
		Assert.Null(viewer.sprite);
		Assert.Contains("\"UI\"", play.Show());
		play.Run("click Slinging", "wait 1", "click WallJump", "wait 1");
		Assert.Equal("wall jump 1", viewer.sprite.name);
	}
}
