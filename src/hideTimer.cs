/*
 * Shows the time since Start as minutes and seconds in a blinking colour, hidden until T toggles
 * it. The parent's image is shown and hidden along with it.
 */
using UnityEngine;
using UnityEngine.UI;


public class hideTimer : MonoBehaviour
{
	private bool hide;
	private float seconds, minutes, blinkingTimer, timerColor;
	private float startTimer;
	public Text text;
	Image whiteBox;

	// Use this for initialization
	void Start ()
	{
		hide = true;
		seconds = 0.0f;
		minutes = 0.0f;
		blinkingTimer = 0.0f;
		timerColor = 1.0f;
		startTimer = Time.time;
		text = GetComponent<Text>();
		whiteBox = transform.parent.GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		checkKeyInput();
		changeTime();
		whiteBox.enabled = !hide;
	}

	private void changeTime()
	{
		// Rollover uses the previous frame's seconds. Once they reach 60, minutes goes up and
		// seconds are recomputed net of whole minutes, so 61 seconds elapsed shows 1:1, with no
		// zero padding.
		if((int)seconds >= 60)
		{
			seconds = 0;
			minutes++;
		}
	
		seconds = Time.time - startTimer - minutes*60.0f;
		
		if(!hide)
		{
			text.text = "" + (int)minutes + ":" + (int)seconds;
			
			text.color = new Color(blinkingTimer*(1f-0.003921569f) + 0.003921569f, 
	                            blinkingTimer*(1f-0.6117647f) +  0.6117647f,  
	                            blinkingTimer*(1f-0.54901963f) +  0.54901963f, 1f); 
			
			if(blinkingTimer - Time.deltaTime <= 0f)
			{
				timerColor = 1f;
			}
			
			else if(blinkingTimer + Time.deltaTime >= 1f)
			{
				timerColor = -1;
			}
			
			// The same ping-pong colour as blinking, at a fixed rate of 3.
			blinkingTimer += timerColor*3*Time.deltaTime;
		}
		
		else
		{
			text.text = string.Empty;
		}
	}
	
	private void checkKeyInput()
	{
		if(Input.GetKeyDown(KeyCode.T))
		{
			hide = !hide;
		}
	}
}
