/*
 * Reads three bulb thresholds for the current level, using scene index minus one, and each frame
 * shows or hides this Image by how many thresholds the player's money has reached; the object's
 * name decides which bulb it stands for.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;

public class thunderAppearer : MonoBehaviour {
	FirstPersonController player;
	int bulbOne, bulbTwo, bulbThree, bulbTotal;
	Image thunder;

	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player").GetComponent <FirstPersonController>();
		bulbOne = LevelInformation.control.getBulb(Application.loadedLevel-1,1);
		bulbTwo = LevelInformation.control.getBulb(Application.loadedLevel-1,2);
		bulbThree = LevelInformation.control.getBulb(Application.loadedLevel-1,3);
		thunder = GetComponent<Image> ();
	}
	
	// Update is called once per frame
	void Update () {
		Debug.Log (player.money);
		// The chain assumes ascending thresholds: with 10, 20 and 30, money 25 shows the first two
		// images and hides the third, and money below bulbOne hides all three whatever the other
		// values are.
		if (player.money < bulbOne) {
			// Objects with any other name are left unchanged.
			switch (this.name) {
			case "lightbulb_thunder":
				thunder.enabled = false;
				break;
			case "lightbulb2_thunder":
				thunder.enabled = false;
				break;
			case "lightbulb3_thunder":
				thunder.enabled = false;
				break;
			}
		} else if (player.money < bulbTwo) {
			switch(this.name){
			case "lightbulb_thunder":
				thunder.enabled = true;
				break;
			case "lightbulb2_thunder":
				thunder.enabled = false;
				break;
			case "lightbulb3_thunder":
				thunder.enabled = false;
				break;
			}
		}else if (player.money < bulbThree) {
			switch(this.name){
			case "lightbulb_thunder":
				thunder.enabled = true;
				break;
			case "lightbulb2_thunder":
				thunder.enabled = true;
				break;
			case "lightbulb3_thunder":
				thunder.enabled = false;
				break;
			}
		}else{
			switch(this.name){
			case "lightbulb_thunder":
				thunder.enabled = true;
				break;
			case "lightbulb2_thunder":
				thunder.enabled = true;
				break;
			case "lightbulb3_thunder":
				thunder.enabled = true;
				break;
			}
		}
	}
}
