using UnityEngine;
using UnityEngine.UI;

public class setMuteMusicText : MonoBehaviour {

	private Text text;

	// Use this for initialization
	void Start () {
		text = GetComponent <Text>();
	}
	
	// Update is called once per frame
	void Update () {
		// Text is rewritten every frame so it tracks toggles made elsewhere.
		if (openHelp.pause.getMusicOn () == true) {
			text.text = "MUSIC: ON";
		} else {
			text.text = "MUSIC: OFF";
		}
	}
}
