/*
 * Holds the pause menu's shared state as a singleton reached through pause. Each frame the paused
 * flag sets the time scale, the cursor and the canvas visibility. It also stores the menu state,
 * the last pressed button name, the closing-picture flag and the sound and music toggles that
 * other scripts read. Escape toggles pausing outside scene 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class openHelp : MonoBehaviour
{
	public bool paused;
	public static openHelp pause;
	private Canvas canvas;
	private int state;
	private string pressedButton;
	private bool hideButtons;
	private bool closingPicture;
	private bool soundOn, musicOn;
	
	void Awake()
    {
        // The first instance survives scene loads. Any later one destroys its own object in Awake,
        // so this state carries across levels.
        if (pause == null)
        {
            DontDestroyOnLoad(gameObject);
            pause = this;
        }
        else if (pause != null)
        {
            Destroy(gameObject);
        }
    }
	
	// Use this for initialization
	void Start ()
	{
		paused = false;
		canvas = GetComponent<Canvas>();
		state = 0;
		pressedButton = string.Empty;
		hideButtons = false;
		closingPicture = false;
		soundOn = true;
		musicOn = true;
	}
	
	// Update is called once per frame
	void Update ()
	{ 
		getKeyInput();
		applyPause();
		showGui();
	}
	
	public void applyPause()
	{
		if(paused)
		{
			Time.timeScale = 0;
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
		}
		
		else
		{
			Time.timeScale = 1;
			// Every unpaused frame resets the menu state to 0, so a reopened menu starts at the
			// top.
			setState(0);
		}
	}
	
	public void unpauseGame()
	{
		if(paused)
		{
			paused = false;
			pause.hideMenuButtons(false);
		}
	}
	
	public void pauseGame()
	{
		if(!paused)
		{
			paused = true;
			pause.hideMenuButtons(true);
		}
	}
	
	private void showGui()
	{
		canvas.enabled = paused;
	}
	
	private void getKeyInput()
	{
		// Escape is ignored in scene 0 and while a picture (state -1) is shown.
		if(Input.GetKeyUp(KeyCode.Escape) && state != -1 && Application.loadedLevel != 0)
		{
			if(paused == false)
			{
				pauseGame();
			}
			
			
			else
			{
				unpauseGame();
			}
		}
	}
	
	public bool getPause()
	{
		return paused;
	}
	
	public void setState(int s)
	{
		state = s;
	}
	
	public int getState()
	{
		return state;
	}
	
	public string getPressedButton()
	{
		return pressedButton;
	}
	
	public void setPressedButton(string s)
	{
		pressedButton = s;
	}
	
	public void hideMenuButtons(bool b)
	{
		hideButtons = b;
	}
	
	public bool getHideButtons()
	{
		return hideButtons;
	}
	
	public bool getClosingPicture()
	{
		return closingPicture;
	}
	
	public void setClosingPicture(bool b)
	{
		closingPicture = b;
	}
	
	public void setSoundOn()
	{
		// These flip their flag on each call rather than set it to a given value.
		soundOn = !soundOn;
	}
	
	public void setMusicOn()
	{
		musicOn = !musicOn;
	}
	
	public bool getMusicOn()
	{
		return musicOn;
	}
	
	public bool getSoundOn()
	{
		return soundOn;
	}
}
