/*
 * Shows an on-screen text box at the top right, prefilled with the stored player name; saveName
 * stores the edit.
 */
using UnityEngine;

public class NameField : MonoBehaviour {

	public string stringToEdit="Name";

	void Start(){
		stringToEdit = LevelInformation.control.getPlayerName ();
	}

	void OnGUI(){
		stringToEdit = GUI.TextField(new Rect(Screen.width-220, 20, 200, 20), stringToEdit);
	}

	public void saveName(){
		LevelInformation.control.setPlayerName (stringToEdit);
	}
}
