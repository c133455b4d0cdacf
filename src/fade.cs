/*
 * Keeps a white overlay sized to the screen. setScreenChange starts a one-second fade to white,
 * during which the background music fades down, and the requested level loads when the timer runs
 * out. Otherwise the overlay stays transparent.
 */
using UnityEngine;

public class fade : MonoBehaviour
{
	public bool pressedPlay;
	public float screenChange;
	public RectTransform whiteScreenMap;
	public UnityEngine.UI.Image whiteScreenImage;
	public int screenNumber;
	public bool clicked, previouslyClicked;
	public AudioSource music;
	public int whichLevelToLoad;
	
	// Use this for initialization
	void Start ()
	{
		pressedPlay = false;
		whichLevelToLoad = 0;
		screenChange = 0.0f;
		whiteScreenMap = (RectTransform)transform.GetComponent("RectTransform");
		whiteScreenImage = (UnityEngine.UI.Image)GameObject.Find("whiteScreen").transform.GetComponent("Image");
		screenNumber = 0;
		clicked = false;
		previouslyClicked = false;
		music = GameObject.Find("BackgroundMusic").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		timerManager();
		KeyInputs();
	}
	
	private void timerManager()
	{
		whiteScreenMap.sizeDelta = new Vector2(Screen.width, Screen.height);
		
		if(screenChange > 0.0f)
		{
			screenChange -= Time.deltaTime;
			// Alpha rises as the timer falls: with 0.25 seconds left it is 0.75.
			whiteScreenImage.color = new Color(1.0f, 1.0f, 1.0f, (1-screenChange));
			changeMusicVolume();
		}
		
		else if(pressedPlay)
		{
			// Reached on the first frame after the timer ends while pressedPlay is set.
			Application.LoadLevel(whichLevelToLoad);
		}
		
		if(screenChange <= 0.0f)
		{
			if(!pressedPlay)
			{
				whiteScreenImage.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			}
		}
	}
	
	public bool getPressedPlay()
	{
		return pressedPlay;
	}
	
	public void setScreenChange(int lvl)
	{
		screenChange = 1.0f;
		pressedPlay = true;
		whichLevelToLoad = lvl;
	}
	
	private void KeyInputs()
	{
		if(Input.GetMouseButtonUp(0))
		{
			// clicked is true only on the frame the left button is released.
			clicked = true;
		}
		
		else
		{
			clicked = false;
		}
	}
	
	private void changeMusicVolume()
	{
		if(openHelp.pause.getMusicOn())
		{
			// Music falls linearly from 0.38 to 0 over the fade. With music off the volume is left
			// alone.
			music.volume = screenChange*0.38f;
		}
	}
}
