/*
 * Shows a text hint for the number of seconds passed to setDissapear, fading its alpha over the
 * last second, and collapses its rect to zero size to hide it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenshotShowHint : MonoBehaviour {

	private float dissapear;
	RectTransform map;
	Text text;

	// Use this for initialization
	void Start () {
		dissapear = 0;
		map = GetComponent<RectTransform> ();
		text = GetComponent<Text> ();
	}

	// Update is called once per frame
	void Update () {
		if (dissapear > 0) {
			// The 408×30 size is restored only when the rect was collapsed.
			if (map.sizeDelta.x == 0) {
				text.color= new Color(1, 1, 1, 1);
				map.sizeDelta = new Vector2 (408, 30);
			}
			if (dissapear <= 1) {
				text.color= new Color(1, 1, 1, dissapear);
			}
			dissapear -= 1 * Time.deltaTime;
		} else {
			if (map.sizeDelta.x != 0) {
				map.sizeDelta = new Vector2 (0, 0);
			}
		}
	}



	public void setDissapear(int i){
		dissapear = i;
		text.color= new Color(1, 1, 1, 1);
	}
}
