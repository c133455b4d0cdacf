/*
 * Drives one menu button per instance, chosen by the GameObject's name: each frame it sizes the
 * button and its child label to the screen, puts it on the right edge, greys out locked levels and
 * handles hover and click. Shared screen state lives on the fade object: screenNumber 0 is the
 * main menu, 1 the level select, and its clicked flag carries a click for buttons to act on. Level
 * buttons save the name field and start a screen change; main-menu buttons swap canvases, call
 * pauseGame, call Reset on the level data or quit.
 */
using UnityEngine;
using UnityEngine.UI;

public class sizefit : MonoBehaviour {
	private RectTransform map;
	private RectTransform textMap;
	private Canvas menuCanvas, levelCanvas;
	private Image img;
	private Text text;
	public float screenChange;
	private AudioSource sound;
	public AudioClip[] audio;
	fade whiteScreen;
	/// <summary>
	/// False greys the button out and blocks its click handling; level buttons recompute it each
	/// frame from openedLevels.
	/// </summary>
	private bool allowed;
	/// <summary>
	/// Remembers that the hover sound already played, so it plays once per mouse entry; cleared
	/// when the mouse leaves.
	/// </summary>
	private bool hovered;
	public bool pressedPlay;

	// Use this for initialization
	void Start () {
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
		map = transform.GetComponent<RectTransform> ();
		textMap = transform.GetChild(0).GetComponent<RectTransform> ();
		img = gameObject.GetComponent <Image>();
		whiteScreen = GameObject.Find ("whiteScreen").GetComponent <fade>();
		text = transform.GetChild(0).gameObject.GetComponent <Text>();
		menuCanvas = GameObject.Find ("MenuCanvas").GetComponent<Canvas>();
		levelCanvas = GameObject.Find ("LevelCanvas").GetComponent<Canvas>();
		pressedPlay = false;
		hovered = false;
		screenChange = 0;
		allowed = true;
		sound = GetComponent <AudioSource>();
		// Only the main-menu screen sets the canvases here; for any other screenNumber their
		// enabled state is left as it is.
		if (whiteScreen.screenNumber == 0) {
			levelCanvas.enabled = false;
			menuCanvas.enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		guiManager ();
	}

	void guiManager(){
		// All layout and input handling stops once the fade object reports that play was pressed.
		if (!whiteScreen.pressedPlay) {
			if (openHelp.pause.getHideButtons ()) {
				hide();
			} else {
				show();
			}
			// Integer arithmetic: at 1920 px wide, 54*1920/2048 = 50.625, truncated to 50.
			text.fontSize = 54 * Screen.width / 2048;

			// Shifts the label left by a twentieth of the button width, about 21.6 px for a 431.25
			// px button.
			textMap.position = (Vector2)	map.position - new Vector2(map.sizeDelta.x/20,0);

			// Main-menu buttons are stacked from half height minus 100, offset by multiples of the
			// button height; the reset button sits seven heights above that row.
			if (this.name == "buttonPlay") {
				map.position = new Vector2(Screen.width - 20, Screen.height / 2 - 100);
			}
			if (this.name == "buttonOptions") {
				map.position = new Vector2 (Screen.width - 20, Screen.height / 2 - 100 - map.sizeDelta.y);
			}
			if (this.name == "buttonReset") {
				map.position = new Vector2 (Screen.width - 20, Screen.height / 2 - 100 + map.sizeDelta.y*7);
			}
			if (this.name == "buttonExit") {
				map.position = new Vector2 (Screen.width - 20, Screen.height / 2 - 100 - map.sizeDelta.y*2);
			}

			if (this.name == "Level1") {
				map.position = new Vector2(Screen.width - 20, Screen.height / 2 - map.sizeDelta.y);
				// A level is allowed once openedLevels reaches its number: with openedLevels 2,
				// Level1 and Level2 are allowed and Level3 to Level5 are greyed.
				if (LevelInformation.control.openedLevels < 1){
					allowed = false;
				}else
					allowed = true;
			}
			if (this.name == "Level2") {
				map.position = new Vector2(Screen.width - 20, Screen.height / 2 - map.sizeDelta.y*2);
				if (LevelInformation.control.openedLevels < 2){
					allowed = false;
				}else
					allowed = true;
			}
			if (this.name == "Level3") {
				map.position = new Vector2(Screen.width - 20, Screen.height / 2 - map.sizeDelta.y*3);
				if (LevelInformation.control.openedLevels < 3){
					allowed = false;
				}else
					allowed = true;
			}
			if (this.name == "Level4") {
				map.position = new Vector2(Screen.width - 20, Screen.height / 2 - map.sizeDelta.y*4);
				if (LevelInformation.control.openedLevels < 4){
					allowed = false;
				}else
					allowed = true;
			}
			if (this.name == "Level5") {
				map.position = new Vector2(Screen.width - 20, Screen.height / 2 - map.sizeDelta.y*5);
				if (LevelInformation.control.openedLevels < 5){
					allowed = false;
				}else
					allowed = true;
			}

			if (this.name == "back") {
				map.position = new Vector2(Screen.width - 20, Screen.height / 2 - map.sizeDelta.y*7);
			}

			if (isMouseOverMap () == true) {
				if(allowed == true){
				img.color = new Color (0.8f, 0.8f, 0.8f, 0.8f);
				text.color = new Color (0.32941176f, 0.32941176f, 0.32941176f, 0.6f);
				// The hover sound plays only when the button's tag matches the screen being shown,
				// so buttons of the other screen stay silent.
				if(this.tag == "mainMenuButton" && whiteScreen.screenNumber == 0){
						if(!hovered){
						hovered = true;
						PlaySound(0);
						}
				}else if(this.tag == "levelMenuButton" && whiteScreen.screenNumber == 1){
						if(!hovered){
						hovered = true;
						PlaySound(0);
						}
					}

				// The click flag is acted on only while hovering an allowed button; the
				// level-select block runs before the main-menu block.
				if(whiteScreen.clicked ){
						if(whiteScreen.screenNumber == 1){//level select screen
							// The pressedPlay check keeps a second level click from starting
							// another screen change; the click flag is not cleared on this path.
							if(this.name == "Level1" && !whiteScreen.pressedPlay){
								whiteScreen.setScreenChange(1);
								GameObject.Find ("TextField").GetComponent <NameField>().saveName();
								Cursor.visible = false;
								PlaySound(1);
							}
							if(this.name == "Level2" && !whiteScreen.pressedPlay){
								whiteScreen.setScreenChange(2);
								GameObject.Find ("TextField").GetComponent <NameField>().saveName();
								Cursor.visible = false;
								PlaySound(1);
							}
							if(this.name == "Level3" && !whiteScreen.pressedPlay){
								whiteScreen.setScreenChange(3);
								GameObject.Find ("TextField").GetComponent <NameField>().saveName();
								Cursor.visible = false;
								PlaySound(1);
							}
							if(this.name == "Level4" && !whiteScreen.pressedPlay){
								whiteScreen.setScreenChange(4);
								GameObject.Find ("TextField").GetComponent <NameField>().saveName();
								Cursor.visible = false;
								PlaySound(1);
							}
							if(this.name == "Level5" && !whiteScreen.pressedPlay){
								whiteScreen.setScreenChange(5);
								GameObject.Find ("TextField").GetComponent <NameField>().saveName();
								Cursor.visible = false;
								PlaySound(1);
							}
							if(this.name == "back"){
								whiteScreen.screenNumber = 0;
								levelCanvas.enabled = false;								
								menuCanvas.enabled = true;
								PlaySound(1);
								// Clearing clicked keeps buttons updated later in the same frame
								// from acting on this click on the main menu that screenNumber 0
								// now selects.
								whiteScreen.clicked = false;
							}
						}
						if(whiteScreen.screenNumber == 0){
							if(this.name == "buttonPlay"){
								whiteScreen.screenNumber = 1;
								levelCanvas.enabled = true;
								menuCanvas.enabled = false;
								PlaySound(1);
								// Cleared for the same reason: level buttons updated later this
								// frame would otherwise see the click under screenNumber 1.
								whiteScreen.clicked = false;
							}
							if(this.name == "buttonOptions"){
								PlaySound(1);
								openHelp.pause.pauseGame();
							}
							if(this.name == "buttonReset"){
								PlaySound(1);
								LevelInformation.control.Reset();
								// Nothing in this class sets allowed back to true for the reset
								// button, so it stays greyed and unclickable afterwards.
								allowed = false;
							}
							if(this.name == "buttonExit"){
								Application.Quit();
							}
						}
					}
				}else{
					// Disabled colours, shown whether or not the mouse is over the button.
					img.color = new Color (0.5f, 0.5f, 0.5f, 0.2f);
					text.color = new Color (0, 0, 0, 0.6f);
				}
			} else {
				hovered = false;
				if(allowed == true){
					img.color = new Color (0.4f, 0.4f, 0.4f, 0.8f);
					text.color = new Color (1f, 1f, 1f, 0.6f);
				}else{
					img.color = new Color (0.5f, 0.5f, 0.5f, 0.2f);
					text.color = new Color (0, 0, 0, 0.6f);
				}
			}
		}
	}

	public Vector2 getPosition(){
		return this.map.position;
	}

	public int getMenuScreen(){
		return this.whiteScreen.screenNumber;
	}

	public Vector2 getSizeDelta(){
		return this.map.sizeDelta;
	}

	public bool isAllowed(){
		return allowed;
	}

	public bool getHover(){
		return hovered;
	}

	/// <summary>
	/// GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so corners 0 and 2
	/// bound the rect; the test counts only the left and bottom edges, and a hidden zero-size
	/// button never matches.
	/// </summary>
	public bool isMouseOverMap() {
		Vector2 mousePos = Input.mousePosition;
		Vector3[] corners = new Vector3[4];
		map.GetWorldCorners (corners);
		if (mousePos.x >= corners [0].x && mousePos.x < corners [2].x
			&& mousePos.y >= corners [0].y && mousePos.y < corners [2].y) {
						return true;
				}
		return false;
	}

	private void PlaySound(int index){
		if (openHelp.pause.getSoundOn () == true) {
			// Volume is held at zero while the clip is swapped and started, then set to 0.5; index
			// 0 is used for hover and 1 for clicks.
			sound.volume = 0f;
			sound.clip = audio [index];
			sound.Play ();
			sound.volume = 0.5f;
		}
	}

	public void hide(){
		map.sizeDelta = new Vector2(0,0);
		textMap.sizeDelta = new Vector2(0,0);
	}
	
	public void show(){
		// Sizes against a 2048x1152 reference: at 1920x1080 the button is 431.25 by 75.
		map.sizeDelta = new Vector2(460f * Screen.width/2048, 80 * Screen.height/1152f);
		textMap.sizeDelta = new Vector2(460f * Screen.width/2048, 80 * Screen.height/1152f);
	}
}
