// The game's scenes built in code, as Unity's scene files would hold them (those are not written):
// the menu (build index 0) and the levels (1 to 5, one layout). Sprites and audio clips are blank
// placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public static class Scenes
{
	public static void Register()
	{
		Host.RegisterScene(0, Menu);
		for (int i = 1; i <= 5; i++) Host.RegisterScene(i, Level);
	}

	static GameObject make(string name, Transform parent, Vector3 localPosition, string tag = "Untagged")
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent, false);
		g.transform.localPosition = localPosition;
		g.tag = tag;
		return g;
	}

	static RectTransform ui(string name, Transform parent, float x, float y, float width, float height)
	{
		GameObject g = new GameObject(name, typeof(RectTransform));
		g.transform.SetParent(parent, false);
		RectTransform rect = (RectTransform)g.transform;
		rect.localPosition = new Vector3(x, y, 0);
		rect.sizeDelta = new Vector2(width, height);
		return rect;
	}

	static Text text(string name, Transform parent, float x, float y, float width, float height, string value)
	{
		Text t = ui(name, parent, x, y, width, height).gameObject.AddComponent<Text>();
		t.text = value;
		return t;
	}

	static Image image(string name, Transform parent, float x, float y, float width, float height)
	{
		return ui(name, parent, x, y, width, height).gameObject.AddComponent<Image>();
	}

	static Transform canvas(string name)
	{
		GameObject g = new GameObject(name, typeof(RectTransform));
		g.AddComponent<Canvas>();
		return g.transform;
	}

	static AudioClip[] clips(string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => AudioClip.Create(name + " " + i, 44100, 1, 44100, false)).ToArray();
	}

	static Sprite[] sprites(string name)
	{
		return new[] { new Sprite { name = name + " 1" }, new Sprite { name = name + " 2" } };
	}

	static void music(GameObject g, string clip, float volume)
	{
		AudioSource source = g.AddComponent<AudioSource>();
		source.clip = AudioClip.Create(clip, 44100 * 60, 1, 44100, false);
		source.loop = true;
		source.volume = volume;
		source.Play();
	}

	/// <summary>In every scene: the saved progress and the pause menu; copies that come with a later scene destroy themselves.</summary>
	static void common()
	{
		new GameObject("LevelInformation").AddComponent<LevelInformation>();
		Transform pause = canvas("PauseCanvas");
		pause.gameObject.AddComponent<openHelp>();
		pause.gameObject.AddComponent<helpButtons>();
		Image background = image("HelpBackground", pause, 960, 540, 600, 400);
		background.color = new Color(0.5019608f, 0.5019608f, 0.5019608f);
		background.gameObject.AddComponent<resizeToScreen>();
		background.gameObject.AddComponent<helpbackground>();
		string[][] pages = {
			new[] { "HelpMenu", "Resume", "Help", "MuteSound", "MuteMusic", "Exit" },
			new[] { "HelpMenu_Help", "Controls", "UI", "Collecting", "Slinging", "HelpBack" },
			new[] { "HelpMenu_Help_Slinging", "Slinging2", "RightMouseButton", "WallJump", "SlingingBack" } };
		foreach (string[] page in pages)
			for (int i = 1; i < page.Length; i++)
			{
				Image button = image(page[i], background.transform, 0, 100 - 45 * (i - 1), 0, 0);
				button.tag = page[0];
				button.gameObject.AddComponent<AudioSource>();
				button.gameObject.AddComponent<buttonProps>().audio = clips("button", 3);
				Text label = text("label", button.transform, 0, 0, 0, 0, page[i].ToUpper());
				if (page[i] == "MuteSound") label.gameObject.AddComponent<setMuteSoundText>();
				if (page[i] == "MuteMusic") label.gameObject.AddComponent<setMuteMusicText>();
			}
		// After the buttons, so that the click that closes a picture is still flagged when they look.
		ScrollImage viewer = background.gameObject.AddComponent<ScrollImage>();
		viewer.picturesControls = sprites("controls");
		viewer.picturesSlinging = sprites("slinging");
		viewer.picturesCollecting = sprites("collecting");
		viewer.picturesUI = sprites("ui");
		viewer.picturesPowerMeter = sprites("power meter");
		viewer.picturesWallJump = sprites("wall jump");
	}

	/// <summary>Menu buttons hang from the right edge, as sizefit places them at Screen.width - 20.</summary>
	static RectTransform menuButton(string name, Transform parent, string tag, string label)
	{
		RectTransform button = image(name, parent, 0, 0, 0, 0).rectTransform();
		button.pivot = new Vector2(1, 0.5f);
		button.tag = tag;
		button.gameObject.AddComponent<AudioSource>();
		button.gameObject.AddComponent<sizefit>().audio = clips("menu button", 2);
		text("label", button, 0, 0, 0, 0, label).rectTransform().pivot = new Vector2(1, 0.5f);
		return button;
	}

	static RectTransform rectTransform(this Component c) { return (RectTransform)c.transform; }

	public static void Menu()
	{
		common();
		image("background", canvas("BackgroundCanvas"), 960, 540, 0, 0).color = new Color(0.1f, 0.15f, 0.2f);
		GameObject.Find("background").AddComponent<fullscreenSizeFit>();
		image("whiteScreen", canvas("WhiteScreenCanvas"), 960, 540, 0, 0).gameObject.AddComponent<fade>();
		GameObject backgroundMusic = new GameObject("BackgroundMusic");
		music(backgroundMusic, "menu music", 0.38f);
		backgroundMusic.AddComponent<MenuBackgroundMusicManager>();

		Transform levels = canvas("LevelCanvas");
		for (int level = 1; level <= 5; level++)
		{
			RectTransform button = menuButton("Level" + level, levels, "levelMenuButton", "LEVEL " + level);
			text("bestScore", button, 0, 0, 120, 40, "0").gameObject.AddComponent<allignText>();
			RectTransform bulbs = ui("bulbs", button, 0, 0, 90, 30);
			foreach (int i in new[] { 1, 2, 3 })
			{
				Image bulb = image("lightbulbBackground" + i, bulbs, -60 + 30 * i, 0, 25, 30);
				image("fill", bulb.transform, 0, -15, 25, 30).rectTransform().pivot = new Vector2(0.5f, 0);
			}
			string[] thunders = { "lightbulb_thunder", "lightbulb2_thunder", "lightbulb3_thunder" };
			for (int i = 0; i < 3; i++) image(thunders[i], bulbs, -30 + 30 * i, 0, 15, 15);
			bulbs.gameObject.AddComponent<LevelLightbulbManager>();
		}
		menuButton("back", levels, "levelMenuButton", "BACK");

		Transform menu = canvas("MenuCanvas");
		menuButton("buttonPlay", menu, "mainMenuButton", "PLAY");
		menuButton("buttonOptions", menu, "mainMenuButton", "OPTIONS");
		menuButton("buttonReset", menu, "mainMenuButton", "RESET");
		menuButton("buttonExit", menu, "mainMenuButton", "EXIT");
		Text link = text("feedback", menu, 150, 50, 250, 40, "GIVE US FEEDBACK");
		link.gameObject.AddComponent<blinking>();
		link.gameObject.AddComponent<websiteLink>();

		new GameObject("TextField").AddComponent<NameField>();
		new GameObject("cheats").AddComponent<cheats>();
	}

	static GameObject solid(string name, Vector3 position, Vector3 size, string tag)
	{
		GameObject g = make(name, null, position, tag);
		g.AddComponent<BoxCollider>().size = size;
		g.AddComponent<MeshRenderer>();
		return g;
	}

	public static void Level()
	{
		common();
		solid("ground", new Vector3(0, -0.5f, 50), new Vector3(40, 1, 140), "platform");
		solid("wall", new Vector3(6, 5, 0), new Vector3(1, 10, 20), "platform");
		solid("trap", new Vector3(-4, 0.5f, 5), new Vector3(1, 1, 1), "trap");
		make("bottom", null, new Vector3(0, -60, 50), "bottom").AddComponent<BoxCollider>().size = new Vector3(400, 1, 400);

		GameObject player = make("Player", null, new Vector3(0, 2, 0), "player");
		player.AddComponent<CharacterController>();
		player.AddComponent<LineRenderer>();
		for (int i = 0; i < 6; i++) player.AddComponent<AudioSource>();
		player.AddComponent<FirstPersonController>().audioClip = clips("player", 18);
		GameObject camera = make("MainCamera", player.transform, new Vector3(0, 0.8f, 0), "MainCamera");
		camera.AddComponent<Camera>();
		make("cursorCircle", camera.transform, new Vector3(0, 0, 1)).AddComponent<SpriteRenderer>();

		GameObject collectibles = make("COLLECTIBLES", null, Vector3.zero);
		foreach (Vector3 at in new[] { new Vector3(0, 1, 5), new Vector3(-0.6f, 1, 12), new Vector3(0.6f, 1, 12) })
		{
			GameObject ball = make("EnergyBall", collectibles.transform, at);
			ball.AddComponent<MeshRenderer>();
			ball.AddComponent<Light>();
			make("pickup", ball.transform, Vector3.zero, "collectible").AddComponent<SphereCollider>().isTrigger = true;
		}

		GameObject enemy = make("EnemyBall", null, new Vector3(0, 1, -15), "enemy");
		enemy.AddComponent<Rigidbody>().useGravity = false;
		enemy.AddComponent<SphereCollider>();
		BoxCollider detection = enemy.AddComponent<BoxCollider>();
		detection.isTrigger = true;
		detection.size = new Vector3(10, 4, 10);
		enemy.AddComponent<MeshRenderer>();
		enemy.AddComponent<AudioSource>();
		enemy.AddComponent<AudioSource>();
		enemy.AddComponent<enemyBallBehaviour>().audioClip = clips("enemy", 7);

		GameObject particles = make("EnergyParticles", null, new Vector3(10, 1, 30));
		particles.AddComponent<ParticleSystem>();
		GameObject respawning = make("RespawnBall", particles.transform, Vector3.zero);
		respawning.AddComponent<SphereCollider>().isTrigger = true;
		respawning.AddComponent<MeshRenderer>();
		respawning.AddComponent<Light>();
		respawning.AddComponent<respawn>();

		make("Cloud", null, new Vector3(0, 30, 50)).AddComponent<MeshRenderer>();
		GameObject.Find("Cloud").AddComponent<cloudFly>();
		make("Coin", null, new Vector3(-3, 1, 20)).AddComponent<MeshRenderer>();
		GameObject.Find("Coin").AddComponent<coinrotate>();
		GameObject backgroundMusic = new GameObject("BackgroundMusic");
		music(backgroundMusic, "level music", 0.3f);
		music(backgroundMusic, "sling music", 0);
		backgroundMusic.AddComponent<backgroundMusicManager>();

		Transform hud = canvas("HUD");
		text("highscore", hud, 100, 1040, 200, 40, "");
		text("tempScore", hud, 300, 1040, 200, 40, "");
		text("collected", hud, 1820, 1040, 200, 40, "");
		image("powerbar", hud, 960, 40, 400, 20);
		image("slingpowerbar", hud, 960, 70, 400, 10);
		image("cursor", hud, 960, 540, 8, 8);
		text("damageDealtText", hud, 960, 600, 200, 40, "");
		text("enemyLife", hud, 1820, 980, 100, 40, "");
		foreach (string screen in new[] { "invincible", "falling", "collectingScreen" })
			image(screen, hud, 960, 540, 1920, 1080).color = new Color(1, 1, 1, 0);
		text("CollectingHint", hud, 960, 300, 900, 100, "").gameObject.AddComponent<enableHint>();
		text("nextLevel", hud, 960, 540, 900, 200, "");
		string[] fills = { "lightbulbFillOne", "lightbulbFillTwo", "lightbulbFillThree" };
		string[] thunders = { "lightbulb_thunder", "lightbulb2_thunder", "lightbulb3_thunder" };
		for (int i = 0; i < 3; i++)
		{
			image(fills[i], hud, 1700 + 40 * i, 980, 30, 40).rectTransform().pivot = new Vector2(0.5f, 0);
			image(thunders[i], hud, 1700 + 40 * i, 1000, 20, 20).gameObject.AddComponent<thunderAppearer>();
		}
		text("RankList", hud, 960, 800, 400, 200, "").gameObject.AddComponent<rankManager>();
		text("groundJumpHint", hud, 960, 450, 700, 40, "LOOK AT THE GROUND TO SLING FROM IT").gameObject.AddComponent<groundJumpHintCode>();
		Image timerBox = image("timerBox", hud, 960, 1040, 120, 40);
		text("timer", timerBox.transform, 0, 0, 120, 40, "").gameObject.AddComponent<hideTimer>();
		RectTransform screenshot = ui("Screenshot", hud, 960, 540, 0, 0);
		image("flash", screenshot, 0, 0, 1920, 1080).enabled = false;
		text("screenshotHint", screenshot, 0, -440, 408, 30, "SCREENSHOT SAVED ON YOUR DESKTOP").gameObject.AddComponent<ScreenshotShowHint>();
		screenshot.gameObject.AddComponent<takeScreenshot>();
		text("HelpHint", hud, 960, 150, 600, 40, "PRESS <ESC> FOR HELP").gameObject.AddComponent<HelpHintFade>();
	}
}
