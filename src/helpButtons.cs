/*
 * Reads the button name that buttonProps leaves in openHelp.pause and turns it into menu state
 * changes, resume or exit, and sound and music toggles. It then clears the name so each press is
 * handled once. State -1 marks a picture view, which is handed to the ScrollImage child.
 */
using UnityEngine;

public class helpButtons : MonoBehaviour
{
	private ScrollImage backgroundImage;

	// Use this for initialization
	void Start ()
	{
		backgroundImage = GetComponentInChildren<ScrollImage>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		checkPressedButton();
		
		switch(openHelp.pause.getState())
		{
			case -1:
				break;
				
			case 0:
				break;
				
			case 1:
				break;
				
			case 2:
				break;
				
			case 3:
				break;
		}
	}
	
	private void checkPressedButton()
	{
		string button = openHelp.pause.getPressedButton();
		
		// Read before the switch, so startDia receives the menu the press came from.
		int state = openHelp.pause.getState();
		
		switch(button)
		{
			case "Resume":
				openHelp.pause.unpauseGame();
				openHelp.pause.setState(0);
				// The cursor is locked again only outside scene 0.
				if(Application.loadedLevel != 0)
				{
					Cursor.lockState = CursorLockMode.Locked;
					Cursor.visible = false;
				}
				break;
				
			case "Exit":
				openHelp.pause.unpauseGame();
				Application.LoadLevel(0);
				break;
				
			case "Help":
				openHelp.pause.setState(1);
				break;
				
			case "Controls":
				openHelp.pause.setState(-1);
				break;
				
			case "MuteSound":
				openHelp.pause.setSoundOn();
				break;
				
			case "MuteMusic":
				openHelp.pause.setMusicOn();
				break;
				
			case "UI":
				openHelp.pause.setState(-1);
				break;
				
			case "Collecting":
				openHelp.pause.setState(-1);
				break;
				
			case "Slinging":
				openHelp.pause.setState(2);
				break;
				
			case "HelpBack":
				openHelp.pause.setState(0);
				break;
				
			case "Slinging2":
				openHelp.pause.setState(-1);
				break;
				
			case "RightMouseButton":
				openHelp.pause.setState(-1);
				break;
				
			case "WallJump":
				openHelp.pause.setState(-1);
				break;
				
			case "SlingingBack":
				openHelp.pause.setState(1);
				break;
		}
		
		// This also runs on later frames while state stays -1, after the press has been cleared,
		// and then startDia receives -1 and an empty button name.
		if(openHelp.pause.getState() == -1)
		{
			backgroundImage.startDia(state, button);
		}
		
		openHelp.pause.setPressedButton(string.Empty);
	}
}
