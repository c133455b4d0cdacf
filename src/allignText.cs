/*
 * Shows the best score of the level that matches the parent button's name and places that label
 * over the button. It works only while the parent reports menu screen 1, and scale 0 hides it when
 * the button is not allowed.
 */
using UnityEngine;
using UnityEngine.UI;

public class allignText : MonoBehaviour {

	private RectTransform map;
	private int lvl;
	private bool started;
	private sizefit button;
	private int points;
	private Text text;

	void Start () {
		map = transform.GetComponent<RectTransform>();
		text = transform.GetComponent<Text> ();
		button = transform.parent.GetComponent<sizefit> ();
		points = 0;
	}

	void Start2(){
		string lvlString = button.gameObject.name;
		switch (lvlString) {
		case "Level1":
			{
				points = LevelInformation.control.getMaxHighscore (0);
			}
			break;
		case "Level2":
			{
				points = LevelInformation.control.getMaxHighscore (1);
			}
			break;
		case "Level3":
			{
				points = LevelInformation.control.getMaxHighscore (2);
			}
			break;
		case "Level4":
			{
				points = LevelInformation.control.getMaxHighscore (3);
			}
			break;
		case "Level5":
			{
				points = LevelInformation.control.getMaxHighscore (4);
			}
			break;
		}

		text.text = string.Empty + points;
	}

	void Update () {
		if (button.getMenuScreen () == 1) {
			if (!started) {
				Start2 ();
			}
			setText ();
		}
	}

	public void setPos(Vector2 p){
		map.position = p;
	}

	public void setScale(float factor){
		// Uses the same 1920-pixel reference as the bulbs, so the label keeps its size relative to
		// the screen width.
		map.localScale = new Vector2 ((Screen.width / 1920f) * factor, (Screen.width / 1920f) * factor);
	}

	private void setText(){
		if (button.isAllowed ()) {
			// Shifts the label left by size.x*(1-1/2.3) and up by size.y/1.7 from the button's
			// position.
			setPos (button.getPosition () - new Vector2 (button.getSizeDelta ().x - button.getSizeDelta ().x / 2.3f, -button.getSizeDelta ().y / 1.7f));
			setScale(1.2f);
			if (button.getHover ()) {
				// A dark grey while hovered and white otherwise, both at 0.6 alpha.
				text.color = new Color (84.0f / 255.0f, 84.0f / 255.0f, 84.0f / 255.0f, 0.6f);
			} else {
				text.color = new Color (1, 1, 1, 0.6f);
			}
		} else
			setScale (0);
	}
}
