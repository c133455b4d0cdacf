/*
 * Keeps two audio sources on this object in step with the player. The first is a base layer held
 * at 0.3. The second fades in while the player stretches and fades out once the player is neither
 * stretching nor slinging. Both are silenced when music is off in the pause singleton.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class backgroundMusicManager : MonoBehaviour
{
	public AudioSource[] sound;
	private FirstPersonController player;
	private bool fadeInVal, fadeOutVal;

	// Use this for initialization
	void Start ()
	{
		sound = new AudioSource[2];
		sound = GetComponents<AudioSource>();
		player = GameObject.Find("Player").GetComponent<FirstPersonController>();
		fadeInVal = false;
		fadeOutVal = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(openHelp.pause.getMusicOn())
		{
			sound[0].volume = 0.3f;
			changeVolume();
			// fadeOut runs before fadeIn. If a new stretch sets fadeInVal while a fade-out is
			// pending, fadeOut sees both flags and clears its own, so fadeIn wins in that same
			// frame.
			fadeOut();
			fadeIn();
			
			if(player.getYPos() < -20f)
			{
				// Linear falloff from y = -20 to y = -80. At y = -50 the factor is (60 - 30) / 60
				// = 0.5, giving a volume of 0.15.
				sound[0].volume = ((60f-(-player.getYPos()-20f))/60f)*0.3f;
				if(player.getSlinging())
				{
					sound[1].volume = ((60f-(-player.getYPos()-20f))/60f)*0.3f;
				}
			}
		}
		
		else
		{
			sound[1].volume = 0;
			sound[0].volume = 0;
		}

	}
	
	private void changeVolume()
	{
		
		if(player.getStretching())
		{
			if(!fadeInVal)
			{
				fadeInVal = true;
			}
		}
		
		else if(!player.getSlinging())
		{
			fadeInVal = false;
			
			if(!fadeOutVal)
			{
				fadeOutVal = true;
			}
		}
		
	}
	
	private void fadeIn()
	{
		if(fadeInVal && !fadeOutVal && sound[1].volume <= 0.3f)
		{
			sound[1].volume += 0.3f * Time.deltaTime;
		}
		
		else
		{
			fadeInVal = false;
		}
	}
	
	private void fadeOut()
	{
		if(fadeOutVal && !fadeInVal && sound[1].volume > 0)
		{
			sound[1].volume -= 0.2f * Time.deltaTime;
		}
		
		else
		{
			fadeOutVal = false;
		}
	}
	
}
