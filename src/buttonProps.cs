/*
 * Drives one pause-menu button. Each frame it scales its rect and label from the parent background
 * against a 1920 by 1080 reference and shows itself only when its tag matches the menu state in
 * openHelp.pause. It also gives hover and click feedback with colour and sound. A click while
 * paused writes the button's object name to openHelp.pause, where other scripts read and clear it.
 */
using UnityEngine;
using UnityEngine.UI;

public class buttonProps : MonoBehaviour
{

	private RectTransform map, textMap;
	private Image img;
	private Text text;
	private bool hovered, clicked;
	private AudioSource sound;
	public AudioClip[] audio;
	private RectTransform background;

	// Use this for initialization
	void Start ()
	{
		map = (RectTransform)transform.GetComponent("RectTransform");
		textMap = (RectTransform)transform.GetChild(0).GetComponent("RectTransform");
		img = GetComponent<Image>();
		text = transform.GetChild(0).gameObject.GetComponent<Text>();
		hovered = false;
		sound = GetComponent<AudioSource>();
		background = (RectTransform)transform.parent.GetComponent("RectTransform");
	}

	// Update is called once per frame
	void Update ()
	{
		
		// In scene 0 the Exit button stays collapsed.
		if(Application.loadedLevel == 0 && name == "Exit")
		{
			hide();
		}
		
		else
		{
			checkMenu();
			guiManager();
		}
	}
	
	private void guiManager()
	{
		
		// Font size scales with background width: 120 at 1920, 60 at 960.
		text.fontSize = (int)(120*background.sizeDelta.x/1920f);

		textMap.position = (Vector2)map.position;
		
		if(this.isMouseOverMap() && openHelp.pause.getPause())
		{
			if(!hovered)
			{
				PlaySound(0);
				hovered = true;
			}
			
			img.color = new Color(0.8f, 0.8f, 0.8f, 0.8f);
			text.color = new Color(84f/255f, 84f/255f, 84f/255f, 0.6f);
			
			if(Input.GetMouseButtonUp(0))
			{
				// A release is ignored while the closing-picture flag is set. Every button's
				// guiManager clears that flag at the end of each call.
				if(!clicked && !openHelp.pause.getClosingPicture())
				{
					if(name == "HelpBack" || name == "SlingingBack")
					{
						PlaySound(2);
					}
					
					else
					{
						PlaySound(1);
					}
					clicked = true;
					openHelp.pause.setPressedButton(getName());
				}
				Debug.Log(getName());
			}
			
			else
			{
				clicked = false;
			}
		}
		
		else
		{
			hovered = false;
			img.color = new Color(0.4f, 0.4f, 0.4f, 0.8f);
			text.color = new Color(1f, 1f, 1f, 0.6f);
		}
		
		openHelp.pause.setClosingPicture(false);
	}
	
	public string getName()
	{
		return gameObject.name;
	}
	
	public bool isMouseOverMap()
	{
		Vector2 mp = Input.mousePosition;
		Vector3[] fourCornersArray = new Vector3[4];
		
	    map.GetWorldCorners(fourCornersArray);
	    
	    // GetWorldCorners fills bottom-left, top-left, top-right and bottom-right in that order,
	    // so corners 0 and 2 bound the rect. The left and bottom edges count as inside; the right
	    // and top edges do not.
	    if (mp.x >= fourCornersArray[0].x &&
	        mp.x < fourCornersArray[2].x &&
	        mp.y >= fourCornersArray[0].y &&
	        mp.y < fourCornersArray[2].y)
	    {
	        return true;
	    }
	    
	    return false;
	}
	
	private void PlaySound(int index)
	{
		if(openHelp.pause.getSoundOn())
		{
			sound.volume = 0;
			sound.clip = audio[index];
			sound.Play();
			sound.volume = 0.5f;
		}
	}
	
	private void checkMenu()
	{
		// Tags map to states 0, 1 and 2. Any other state, such as -1, hides every button.
		if(tag == "HelpMenu" && openHelp.pause.getState() == 0)
		{
			show();
		}
		
		else if(tag == "HelpMenu_Help" && openHelp.pause.getState() == 1)
		{
			show();
		}
		
		else if(tag == "HelpMenu_Help_Slinging" && openHelp.pause.getState() == 2)
		{
			show();
		}
		
		else
		{
			hide();
		}
	}
	
	public void hide()
	{
		map.sizeDelta = new Vector2(0, 0);
		textMap.sizeDelta = new Vector2(0, 0);
	}
	
	public void show()
	{
		// Reference size is 1000 by 120 at 1920 by 1080, so a 960 by 540 background gives 500 by
		// 60. Hiding zeroes these sizes instead of disabling the object, so Update keeps running.
		textMap.sizeDelta = new Vector2((background.sizeDelta.x/1920)*1000, (background.sizeDelta.y/1080)*120);
		map.sizeDelta = new Vector2((background.sizeDelta.x/1920)*1000, (background.sizeDelta.y/1080)*120);
	}
}
