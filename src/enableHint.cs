/*
 * Holds a hint text that is hidden at start. enable fills it with a random message, drawn from one
 * pool for scenes up to index 2 and from another for later scenes, then shows or hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class enableHint : MonoBehaviour
{
	private Text text;
	// Use this for initialization
	void Start ()
	{
		text = GetComponent<Text>();
		text.enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public bool isEnabled()
	{
		return text.enabled;
	}
	
	public void enable(bool b)
	{
		// Random.value times 4 truncates to 0 through 3. The default branch covers 3 and any other
		// result, so in the early pool the first message is twice as likely as the others.
		int zahl = (int)(Random.value*4);
		
		Debug.Log("zahl" + zahl + "(" + text.enabled + ")");
		if(Application.loadedLevel <= 2)
		{
			switch(zahl)
			{
			case 0:
				text.text = "REMEMBER: \n TOUCH GROUND TO SAVE COLLECTED POINTS. \n COLLECT ANOTHER ENERGY BALL FOR BONUS POINTS.";
				break;
			
			case 1:
				text.text = "HINT: \n START SLINGING FROM THE POSITION, \n WHERE BEHIND THE ENERGY BALL IS GROUND OR ANOTHER BALL";
				break;

			case 2:
				text.text = "HINT: \n READ ABOUT THE CONTROLS AND OTHER HINTS, \n BY PRESSING <ESC>";
				break;
			
			default:
				text.text = "REMEMBER: \n TOUCH GROUND TO SAVE COLLECTED POINTS. \n COLLECT ANOTHER ENERGY BALL FOR BONUS POINTS.";
				break;
			}
		}
		
		else
		{
			switch(zahl)
			{
			case 0:
				text.text = "HINT: \n SOMETIMES, COLLECTING EVERYTHING IN COMBO, \n DOES NOT GIVE YOU THE MOST POSSIBLE POINTS.";
				break;
			
			case 1:
				text.text = "HINT: \n PRESS <R> TO REPEAT THE LEVEL WITHOUT COMPLETING IT, \n WHEN YOU MADE A MISTAKE";
				break;

			case 2:
				text.text = "HINT: \n WHEN YOU ARE STANDING ON THE GROUND, \n YOUR ENERGY RECHARGES FASTER";
				break;
			
			default:
				text.text = "HINT: \n READ ABOUT THE CONTROLS AND OTHER HINTS, \n BY PRESSING <ESC>";
				break;
			}
		}

		// The text is replaced even when b is false.
		text.enabled = b;
	}
}
