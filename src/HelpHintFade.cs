using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts at 4 and counts down one per second; the text is opaque from 4 to 1, then fades out over
/// the last second.
/// </summary>
public class HelpHintFade : MonoBehaviour {

	private float fade;
	private Text text;
	// Use this for initialization
	void Start () {
		fade = 4;
		text = GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (fade > 0) {
			if (fade > 3) {
				text.color=new Color(1, 1, 1, 1-(fade-5));
			}
			if (fade < 1) {
				text.color=new Color(1, 1, 1, fade);
			}
		}
		fade -= 1 * Time.deltaTime;
	}
}
