/*
 * Holding P shows an overlay image and saves a screenshot to the desktop folder; releasing P hides
 * the overlay and tells the hint text to disappear, passing 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class takeScreenshot : MonoBehaviour {

	Image img;
	ScreenshotShowHint text;

	// Use this for initialization
	void Start () {
		img = transform.GetChild (0).GetComponent<Image>();
		text = transform.GetChild(1).GetComponent<ScreenshotShowHint>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.P)) 
		{
			img.enabled = true;
			Application.CaptureScreenshot (System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "/My_Records_InAlio.png");
		}
		if (Input.GetKeyUp(KeyCode.P)) {
			img.enabled = false;
			text.setDissapear(3);
		}
	}
}
