/*
 * Scales a UI rect in proportion to screen width against a 1920-pixel baseline, every frame, by a
 * fixed 10 in full-screen mode or else by the adjustable factor.
 */
using UnityEngine;

public class resizeToScreen : MonoBehaviour {

	private RectTransform map;
	public Vector2 factor;
	public bool fullScreen;

	void Start () {
		map = transform.GetComponent<RectTransform> ();
		factor = new Vector2(1.5f,1.5f);
	}

	void Update () {
		if(fullScreen){
			map.localScale = new Vector2 (Screen.width/1920f * 10f,Screen.width/1920f * 10f);
		}else{
			// At 1280 px wide with the default 1.5 factor: 1280/1920 * 1.5 = 1.0.
			map.localScale = new Vector2 (Screen.width/1920f * factor.x,Screen.width/1920f * factor.y);
		}
	}

	public void setFactor(Vector2 f){
		factor = new Vector2(f.x,f.y);
		map.localScale = new Vector2 (Screen.width/1920f * factor.x,Screen.width/1920f * factor.y);
	}

}
