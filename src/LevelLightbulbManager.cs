/*
 * Shows three bulb icons beside a level button and fills each one according to the level's best
 * score measured against that level's bulb thresholds. Start caches the child images and the
 * parent's sizefit component. Update waits until the parent reports menu screen 1, then maps the
 * button's object name to a level index once and fetches the thresholds. After that it
 * repositions, rescales and refills the bulbs every frame. When the button is not allowed, scale 0
 * hides them.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelLightbulbManager : MonoBehaviour {

	private GameObject bulbFillOne;
	private GameObject bulbFillTwo;
	private GameObject bulbFillThree;
	private int bulbOne, bulbTwo, bulbThree, bulbTotal;
	private Image bulbFillColorOne, bulbFillColorTwo, bulbFillColorThree;
	private Image bulbThunderOne, bulbThunderTwo, bulbThunderThree;
	private int lvl;
	private Vector2 position;
	private sizefit button;
	private bool started;
	private RectTransform map;

	void Start(){
		bulbFillOne=transform.Find ("lightbulbBackground1").GetChild (0).gameObject;
		bulbFillTwo=transform.Find ("lightbulbBackground2").GetChild (0).gameObject;
		bulbFillThree=transform.Find ("lightbulbBackground3").GetChild (0).gameObject;

		bulbThunderOne = transform.Find ("lightbulb_thunder").GetComponent<Image> ();
		bulbThunderTwo = transform.Find ("lightbulb2_thunder").GetComponent<Image> ();
		bulbThunderThree = transform.Find ("lightbulb3_thunder").GetComponent<Image> ();

		bulbFillColorOne = bulbFillOne.GetComponent<Image> ();
		bulbFillColorTwo = bulbFillTwo.GetComponent<Image> ();
		bulbFillColorThree = bulbFillThree.GetComponent<Image> ();
		map = transform.GetComponent<RectTransform>();
		// The parent must carry a sizefit component; its object name decides which level is shown.
		button = transform.parent.GetComponent<sizefit> ();
		started = false;
	}

	/// <summary>
	/// Nothing is drawn until the parent reports menu screen 1; the level lookup then runs once,
	/// while layout and fill are recomputed every frame.
	/// </summary>
	void Update(){
		if (button.getMenuScreen () == 1) {
			if (!started) {
				Start2 ();
			}
			fill ();
		}
	}

	/// <summary>
	/// Names other than Level1 to Level5 leave lvl and all thresholds at 0.
	/// </summary>
	void Start2(){
		string lvlString = button.gameObject.name;
		switch (lvlString) {
		case "Level1":
			{
				setNeededPoints (0);
			}
			break;
		case "Level2":
			{
				setNeededPoints (1);
			}
			break;
		case "Level3":
			{
				setNeededPoints (2);
			}
			break;
		case "Level4":
			{
				setNeededPoints (3);
			}
			break;
		case "Level5":
			{
				setNeededPoints (4);
			}
			break;
		}
		started = true;
	}

	public void setNeededPoints(int l){
		lvl = l;
		bulbOne = LevelInformation.control.getBulb (l, 1);
		bulbTwo = LevelInformation.control.getBulb (l, 2);
		bulbThree = LevelInformation.control.getBulb (l, 3);
	}

	public void setPos(Vector2 p){
		map.position = p;
	}

	public void setScale(float factor){
		// Scales against a 1920-pixel-wide reference; for example, a width of 960 with factor 1.5
		// gives 0.75.
		map.localScale = new Vector2 ((Screen.width / 1920f) * factor, (Screen.width / 1920f) * factor);
	}

	public void fill(){
		if (button.isAllowed ()) {
			// Places the bulbs left of the button's position by size.x*(1-1/3.3) and above it by
			// half the height; for a 330×100 size that is 230 left and 50 up.
			setPos (button.getPosition () - new Vector2 (button.getSizeDelta ().x - button.getSizeDelta ().x / 3.3f, -button.getSizeDelta ().y / 2.0f));
			setScale (1.5f);

			// Bulbs below the score are filled fully, the current bulb in proportion to where the
			// score lies between its thresholds, and later bulbs stay empty. Example with
			// thresholds 100,150,200 and a best score of 125: bulb one is full, bulb two gets
			// (125-100)/(150-100)=0.5, and bulb three gets 0. Reached bulbs turn opaque and show
			// their thunder icon.
			if (LevelInformation.control.getMaxHighscore (lvl) < bulbOne) {
				bulbFillOne.transform.localScale = new Vector3 (1, LevelInformation.control.getMaxHighscore (lvl) / ((float)bulbOne), 1);

				bulbFillTwo.transform.localScale = new Vector3 (1, 0, 1);
				bulbFillThree.transform.localScale = new Vector3 (1, 0, 1);

				bulbThunderOne.enabled = false;
				bulbThunderTwo.enabled = false;
				bulbThunderThree.enabled = false;

				bulbFillColorOne.color = new Color (1, 1, 1, 0.5f);
				bulbFillColorTwo.color = new Color (1, 1, 1, 0.5f);
				bulbFillColorThree.color = new Color (1, 1, 1, 0.5f);
			} else if (LevelInformation.control.getMaxHighscore (lvl) < bulbTwo) {
				bulbFillOne.transform.localScale = new Vector3 (1, 1, 1);
				bulbFillTwo.transform.localScale = new Vector3 (1, ((LevelInformation.control.getMaxHighscore (lvl)-bulbOne) / ((float)bulbTwo-bulbOne)), 1);
				bulbFillThree.transform.localScale = new Vector3 (1, 0, 1);

				bulbThunderOne.enabled = true;
				bulbThunderTwo.enabled = false;
				bulbThunderThree.enabled = false;

				bulbFillColorOne.color = new Color (1, 1, 1, 1f);
				bulbFillColorTwo.color = new Color (1, 1, 1, 0.5f);
				bulbFillColorThree.color = new Color (1, 1, 1, 0.5f);
			} else if (LevelInformation.control.getMaxHighscore (lvl) < bulbThree) {
				bulbFillOne.transform.localScale = new Vector3 (1, 1, 1);
				bulbFillTwo.transform.localScale = new Vector3 (1, 1, 1);
				bulbFillThree.transform.localScale = new Vector3 (1, ((LevelInformation.control.getMaxHighscore (lvl)-bulbTwo) / ((float)bulbThree-bulbTwo)), 1);

				bulbThunderOne.enabled = true;
				bulbThunderTwo.enabled = true;
				bulbThunderThree.enabled = false;

				bulbFillColorOne.color = new Color (1, 1, 1, 1f);
				bulbFillColorTwo.color = new Color (1, 1, 1, 1f);
				bulbFillColorThree.color = new Color (1, 1, 1, 0.5f);
			} else {
				bulbFillOne.transform.localScale = new Vector3 (1, 1, 1);
				bulbFillTwo.transform.localScale = new Vector3 (1, 1, 1);
				bulbFillThree.transform.localScale = new Vector3 (1, 1, 1);

				bulbThunderOne.enabled = true;
				bulbThunderTwo.enabled = true;
				bulbThunderThree.enabled = true;

				bulbFillColorOne.color = new Color (1, 1, 1, 1f);
				bulbFillColorTwo.color = new Color (1, 1, 1, 1f);
				bulbFillColorThree.color = new Color (1, 1, 1, 1f);
			} 
		} else {
			// Scale 0 hides the bulbs while the button is not allowed.
			setScale (0);
		}
	}
}
