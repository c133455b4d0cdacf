using UnityEngine;
using UnityEngine.UI;

public class setMuteSoundText : MonoBehaviour {
	private Text text;

	// Use this for initialization
	void Start () {
		text = GetComponent <Text>();
	}
	
	// Update is called once per frame
	void Update () {
		// Same per-frame refresh as the music label.
		if (openHelp.pause.getSoundOn () == true) {
			text.text = "SOUND: ON";
		} else {
			text.text = "SOUND: OFF";
		}
	}
}
