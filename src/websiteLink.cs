/*
 * Makes the attached blinking text blink at frequency 12 instead of 3 while the mouse is over this
 * rect, and opens a web page when the left button is released there.
 */
using UnityEngine;

public class websiteLink : MonoBehaviour {

	private RectTransform map;
	private blinking blinkingText;

	// Use this for initialization
	void Start () {
		blinkingText = GetComponent<blinking> ();
		map = transform.GetComponent<RectTransform> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (isMouseOverMap () == true) {
			blinkingText.setFreq(12);
			if(Input.GetMouseButtonUp(0)){
				Application.OpenURL("http://feedback.example/comments/");
			}
		}else {
			blinkingText.setFreq(3);		
		}
	}

	/// <summary>
	/// Corners 0 and 2 are bottom-left and top-right; only the left and bottom edges count as
	/// inside.
	/// </summary>
	public bool isMouseOverMap() {
		Vector2 mousePos = Input.mousePosition;
		Vector3[] corners = new Vector3[4];
		map.GetWorldCorners (corners);
		if (mousePos.x >= corners [0].x && mousePos.x < corners [2].x
			&& mousePos.y >= corners [0].y && mousePos.y < corners [2].y) {
						return true;
				}
		return false;
	}
}
