/*
 * Runs an enemy ball as a three-state machine, shown by colour. State 0 drifts back to its spawn
 * point. State 1 charges for 2 seconds. State 2 dashes at the player for 1 second and is retagged
 * as a trap. Entering the trigger zone starts charging and leaving it returns to state 0, so
 * charge and attack alternate while the player stays inside. Contact with the player, platforms
 * and traps drives knock-back, points and damage, and on death the ball fades out before being
 * destroyed.
 */
using UnityEngine;

public class enemyBallBehaviour : MonoBehaviour
{
	private Rigidbody body;
	private bool touchedPlatform = true;
	private float maxLife, life;
	private Vector3 movementDir, bounceDir;
	private int state;
	private float attackStateDuration, chargingStateDuration;
	private GameObject player;
	private UnityStandardAssets.Characters.FirstPerson.FirstPersonController playerScript;
	private Renderer rend;
	private float bouncingOff;
	private Vector3 spawnPoint;
	public GameObject enemyLifeBar;
	public AudioSource[] sound;
	public AudioSource sound1, sound2;
	private float dying;
	private float waitBeforeGoingToStart;
	private float radius;
	public AudioClip[] audioClip;
	
	// Use this for initialization
	void Start ()
	{
		sound = GetComponents<AudioSource>();
		sound1 = sound[0];
		sound2 = sound[1];
		body = GetComponent<Rigidbody>();
		maxLife = 100.0f;
		life = maxLife;
		state = 0;
		attackStateDuration = 0.0f;
		chargingStateDuration = 0.0f;
		player = GameObject.Find("Player");
		playerScript = player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
		rend = GetComponent<Renderer>();
		body.freezeRotation = true;
		bouncingOff = 0;
		spawnPoint = gameObject.transform.position;
		enemyLifeBar = GameObject.Find("enemyLife");
		radius = GetComponent<SphereCollider>().radius;
		// dying equals 10 while alive. loseLife drops it to 2, which starts the two-second fade in
		// die.
		dying = 10;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(dying == 10)
		{
			// A knock-back overrides velocity and, through the check below, suspends the attack
			// until it runs out.
			if(bouncingOff > 0)
			{
				bounceOff();
			}
			
			if(state == 2 && bouncingOff <= 0)
			{
				attackPlayer();
			}
			
			// After the player leaves, the ball waits 1 second before heading home.
			if(state == 0 && waitBeforeGoingToStart <= 0)
			{
				moveBackToStart();
			}
			
			timerManager();
			stateFeedback();
			guiManager();
		}
		
		else
		{
			die();
		}
	}
	
	private void stateFeedback()
	{
		switch(state)
		{
			case 0:
				rend.material.color = new Color(0.5f, 0.5f, 1f, 1.0f);
				break;
				
			case 1:
				rend.material.color = new Color(1f, 1f, 0f, 1.0f);
				break;
				
			case 2:
				rend.material.color = new Color(0.5f, 0f, 0f, 1.0f);
				break;
		}
	}
	
	private void timerManager()
	{
		if(state == 2)
		{
			if(attackStateDuration > 0)
			{
				attackStateDuration -= Time.deltaTime;
			}
			
			else
			{
				// When the attack ends, the ball returns to charging for 2 seconds under the
				// ordinary enemy tag.
				state = 1;
				gameObject.tag = "enemy";
				chargingStateDuration = 2.0f;
				body.velocity = new Vector3(0,0.001f,0);
			}
		}
		
		if(state == 1)
		{
			if(chargingStateDuration > 0)
			{
				chargingStateDuration -= Time.deltaTime;
			}
			
			else
			{
				// A finished charge is held while the ball is still knocked back, so the next dash
				// starts only after the knock-back.
				if(bouncingOff <= 0)
				{
					state = 2;
					touchedPlatform = true;
					PlaySound(0);
					gameObject.tag = "enemyBallTrap";
					attackStateDuration = 1.0f;
					// The aim is taken once when the dash starts and then bent around platforms by
					// checkWay. The ball does not follow the player during the dash.
					movementDir = (player.transform.position - transform.position);
					movementDir.Normalize();
					movementDir = checkWay(movementDir);
				}
			}
		}
		
		if(bouncingOff > 0)
		{
			bouncingOff -= Time.deltaTime;
		}
		
		if(waitBeforeGoingToStart > 0)
		{
			waitBeforeGoingToStart -= Time.deltaTime;
		}
	}
	
	private void guiManager()
	{
		enemyLifeBar.GetComponent<UnityEngine.UI.Text>().text = "" + life;
	}
	
	private void attackPlayer()
	{
		// Speed decays with the remaining attack time: 30 at the start, 15 after half a second, 0
		// at the end.
		body.velocity = movementDir*30*attackStateDuration;
	}
	
	private void bounceOff()
	{
		// With setBounce(3) the speed starts at 15 and falls linearly to 0 over 3 seconds.
		body.velocity = bounceDir*5*bouncingOff;
	}
	
	private void moveBackToStart()
	{
		Vector3 dist = (spawnPoint - transform.position);
		
		// Heads home at a constant speed of 6 and stops within 1 unit of the spawn point.
		if(dist.magnitude > 1)
		{
			body.velocity = (spawnPoint - transform.position).normalized*6;
		}
		
		else
		{
			body.velocity = Vector3.zero;
		}
	}
	
	/// <summary>
	/// The trigger is the detection zone: entering it starts charging, leaving it waits 1
	/// second before returning home.
	/// </summary>
	void OnTriggerEnter(Collider hit)
	{
		if(hit.gameObject.tag == "player")
		{
			state = 1;
			body.velocity = Vector3.zero;
			gameObject.tag = "enemy";
			chargingStateDuration = 2.0f;
		}
	}
	
	void OnTriggerExit(Collider hit)
	{
		if(hit.gameObject.tag == "player")
		{
			state = 0;
			waitBeforeGoingToStart = 1.0f;
			body.velocity = Vector3.zero;
		}
	}
	
	public void setBounce(int seconds)
	{
		// Pushes directly away from where the player is at the time of the call.
		bounceDir = (transform.position - player.transform.position);
		bounceDir.Normalize();
		bouncingOff = seconds;
	}
	
	public void loseLife(float damage)
	{
		life -= damage;
		
		if(life <= 0)
		{
			// Random.value times 3 plus 1 picks a death clip from index 1 up. Destroying the
			// sphere collider removes it from further contacts.
			PlaySound((int)(Random.value*3)+1);
			Destroy(GetComponent<SphereCollider>());
			body.velocity = Vector3.zero;
			enemyLifeBar.GetComponent<UnityEngine.UI.Text>().text = "";
			dying = 2.0f;
		}
	}
	
	private void die()
	{
		if(dying > 0)
		{
			dying -= Time.deltaTime;
			// Both colours scale with the remaining time: 1.0 when the fade starts, 0.5 with one
			// second left, and black and transparent at the end.
			rend.material.SetColor("_EmissionColor", new Color(dying*0.5f, dying*0.5f, dying*0.5f, dying*0.5f)); 
			rend.material.SetColor("_Color", new Color(dying*0.5f, dying*0.5f, dying*0.5f, dying*0.5f)); 
		}
		
		else
		{
			Destroy(gameObject);
		}
	}
	
	void OnCollisionEnter(Collision hit)
	{
		if(hit.collider.gameObject.tag == "player" && life > 0)
		{
			// A new 3-second knock-back starts only if the ball is not already bouncing, but the
			// player is told of the hit every time.
			if(bouncingOff <= 0)
			{
				setBounce(3);
			}
			playerScript.getHit(gameObject);
		}
		
		if(hit.gameObject.tag == "trap")
		{
			if(life > 0)
			{
				// Points are the integer part of maxLife over remaining life, times 100. Full life
				// gives 100; with 40 left, 100/40 = 2.5 truncates to 2, giving 200. loseLife(life)
				// then removes exactly the rest, so the death branch runs.
				playerScript.getPoints((int)(maxLife/life)*100);
			}
			loseLife(life);
		}
		
		if(hit.gameObject.tag == "platform" || hit.gameObject.tag == "bottom")
		{
			// Reflecting bounceDir off the contact normal lets an ongoing knock-back carry on away
			// from the surface.
			bounceDir = Vector3.Reflect(bounceDir, hit.contacts[0].normal);
			bounceDir.Normalize();
			
			if(touchedPlatform)
			{
				touchedPlatform = false;
			}
		}
	}
	
	/// <summary>
	/// When a platform lies within 20 units ahead, the direction turns 1 degree per step around the
	/// vertical axis until a ray from the centre or one of four offsets is clear or meets something
	/// other than a platform, or until it has made a full turn.
	/// </summary>
	private Vector3 checkWay(Vector3 dir)
	{
		RaycastHit result;
		if(Physics.Raycast(transform.position, dir, out result, 20))
		{
			if(result.collider.gameObject.tag == "platform")
			{
					// The sign of the cross product's y component gives the turning sense of dir
					// relative to the player-to-ball offset. Positive and zero turn by -1 degree
					// per step; negative turns by +1.
					Vector3 crp = Vector3.Cross(dir.normalized, (transform.position - player.transform.position));
					float side = crp.y;
					bool over = false;
					int turns = 0;
					
					// The loop ends when one of the checks below passes, or after a full turn.
					while(!over && turns++ < 360)
					{
						if(side > 0)
						{
							dir = Quaternion.AngleAxis(-1, Vector3.up) * dir;
						}
						
						
						else if(side < 0)
						{
							dir = Quaternion.AngleAxis(1, Vector3.up) * dir;
						}
						
						else
						{
							dir = Quaternion.AngleAxis(-1, Vector3.up) * dir;
						}
						
						if(!Physics.Raycast(transform.position, dir, out result, 20))
						{
							over = true;
						}
						
						else
						{
							// The side probes start one radius out: first along world z, then
							// along the axis sideways to the ball's forward.
							if(!Physics.Raycast(transform.position + new Vector3(0,0,radius), dir, out result, 20))
							{
								over = true;
							}
							
							else
							{
								if(!Physics.Raycast(transform.position + new Vector3(0,0,-radius), dir, out result, 20))
								{
									over = true;
								}
								
								else
								{
									if(!Physics.Raycast(transform.position + Vector3.Cross(transform.forward, Vector3.up).normalized*radius, dir, out result, 20))
									{
										over = true;
									}
									
									else
									{
										if(!Physics.Raycast(transform.position + Vector3.Cross(transform.forward, Vector3.up).normalized*-radius, dir, out result, 20))
										{
											over = true;
										}
										
										else
										{
											// All five rays hit something here, and only the last
											// ray's hit is checked for not being a platform.
											if(result.collider.gameObject.tag != "platform")
											{
												over = true;
											}
										}
									}
								}
							}
						}
					}
			}
		}

		return dir;
	}
	
	void PlaySound(int index)
	{
		// Index 0, played when a dash starts, uses the first source. All other indices use the
		// second source.
		if(index == 0)
		{
			sound[0].clip = audioClip[index];
			sound[0].volume = 0.5f;
			sound[0].Play();
		}
		
		else
		{
			if(life > 0)
			{
				sound[1].clip = audioClip[index];
				sound[1].volume = 0.5f;
				sound[1].Play();
			}
			
			else if(index < 4)
			{
				sound[1].clip = audioClip[index];
				sound[1].volume = 0.5f;
				sound[1].Play();
			}
		}
	}
}
