/*
 * Pulses a UI text between a fixed base colour (timer at 0) and white (timer at 1), with
 * blinkingTimer bouncing between 0 and 1 at freq units per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class blinking : MonoBehaviour
{
	private float blinkingTimer, timerColor;
	private Text text;
	private float freq;
	
	// Use this for initialization
	void Start ()
	{
		blinkingTimer = 0.0f;
		timerColor = 1.0f;
		text = GetComponent<Text>();
		freq = 3f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		text.color = new Color(blinkingTimer*(1f-0.003921569f) + 0.003921569f, 
		                            blinkingTimer*(1f-0.6117647f) +  0.6117647f,  
		                            blinkingTimer*(1f-0.54901963f) +  0.54901963f, 1f); 

		// The direction flips as soon as the next step would cross 0 or 1, which makes the timer
		// ping-pong.
		if(blinkingTimer - Time.deltaTime <= 0f)
		{
			timerColor = 1f;
		}
		
		else if(blinkingTimer + Time.deltaTime >= 1f)
		{
			timerColor = -1;
		}
		
		blinkingTimer += timerColor*freq*Time.deltaTime;
	}
	
	public void setFreq(int i)
	{
		if(freq != i)
		{
			freq = i;
		}
	}
}
