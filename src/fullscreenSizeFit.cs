using UnityEngine;

/// <summary>
/// Stretches this RectTransform to the full screen size every frame.
/// </summary>
public class fullscreenSizeFit : MonoBehaviour {

	private RectTransform map;

	// Use this for initialization
	void Start () {
		map = GetComponent<RectTransform>();
		
	}
	
	// Update is called once per frame
	void Update () {
		map.sizeDelta = new Vector2(Screen.width, Screen.height);
	}
}
