using UnityEngine;

public class cheats : MonoBehaviour
{
	private string cheat;
	
	// Use this for initialization
	void Start ()
	{
		cheat = string.Empty;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		// Advances on the key sequence c, g, l; the progress never resets, so after "cg" any later
		// "l" fires again.
		if(cheat == string.Empty && Input.inputString == "c")
			cheat = "c";
		
		if(cheat == "c" && Input.inputString == "g")
			cheat = "cg";
		
		if(cheat == "cg" && Input.inputString == "l")
		{
			LevelInformation.control.setOpenedLevels(10);
		}
	}
}
