using UnityEngine;

public class MenuBackgroundMusicManager : MonoBehaviour {

	private AudioSource sound;
	private fade fading;

	// Use this for initialization
	void Start () {
		fading = GameObject.Find ("whiteScreen").GetComponent<fade> ();
		sound = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Volume is set every frame from the music setting; while play has been pressed the volume
		// is left alone.
		if (openHelp.pause.getMusicOn ()) {
			if (!(fading.getPressedPlay ()))
				sound.volume = 0.38f;
		} else {
			sound.volume=0;
		}
	}
}
