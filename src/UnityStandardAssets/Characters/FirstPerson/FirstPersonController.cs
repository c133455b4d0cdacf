/*
 * Drives a first-person player who walks, jumps and charges a "sling" launch, and who is scored on
 * collectibles and hits. While the game is not paused, Update reads mouse and key input, charges
 * or releases the sling, checks landings, refreshes the HUD and counts down timers. FixedUpdate
 * moves the CharacterController. Shared fields link the two paths: input sets flags such as m_Jump
 * and stretching, move consumes them and updates grounded, and the next frames react to grounded.
 * Walking combines input speed with an accumulated gravity vector. Slinging instead moves along
 * slingDir, scaled by the square of flyingPower. Points bank into money, which fills three
 * thresholds read from LevelInformation and gates the next level.
 */
using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;
using Random = UnityEngine.Random;
using UnityEngine.UI;

namespace UnityStandardAssets.Characters.FirstPerson
{
    /// <summary>
    /// Needs a CharacterController, a Rigidbody, a LineRenderer and at least six AudioSource
    /// components on the same object. Its first child is read as a fallback camera and as the pitch
    /// source in checkMouseInput.
    /// </summary>
    public class FirstPersonController : MonoBehaviour
    {
        /// <summary>
        /// Start replaces any of these left at zero with defaults: walk 10, run 15, jump 15,
        /// gravity multiplier 2.
        /// </summary>
        [SerializeField] private float m_WalkSpeed;
        [SerializeField] private float m_RunSpeed;
        [SerializeField] private float m_JumpSpeed;
        [SerializeField] private float m_GravityMultiplier;
        [SerializeField] private MouseLook m_MouseLook;
        /// <summary>
        /// Upper bound for the sling charge; sling clamps to it, and checkSlinging resets it to 13
        /// on every landing, so a different inspector value lasts only until the first landing.
        /// </summary>
        public float maxShootingPower;
        public float raisingSpeedShootingPower;
        /// <summary>
        /// guiManager overwrites this every frame with 0.002 on the ground and 0.0008 in the air,
        /// so the inspector value only matters before the first Update.
        /// </summary>
        public float raisingSpeedPower;
        public float maxPower;
        public float raisingSpeedTempPower;
        public float bounciness;
        /// <summary>
        /// Collectibles picked up so far; the level counts as finished when this reaches
        /// maxCollectibles and no pending collectible value remains.
        /// </summary>
        private int collectedCount;

        private bool m_IsWalking;
        public Camera m_Camera;
        private bool m_Jump;
        private float m_YRotation;
        private Vector2 m_Input;
        /// <summary>
        /// Horizontal walking velocity; move writes only x and z, so y keeps the zero set in Start.
        /// </summary>
        public Vector3 m_MoveDir;
        /// <summary>
        /// Accumulated vertical velocity: a jump sets y to m_JumpSpeed, GetInput pins it to -5
        /// while grounded and not jumping, and sling, getHit and ceiling bounces zero it.
        /// </summary>
        public Vector3 gravity;
        private CharacterController m_CharacterController;
	    private CollisionFlags m_CollisionFlags;
        private bool m_PreviouslyGrounded;
        private bool m_Jumping;
        /// <summary>
        /// True from pressing Sling until release or auto-fire; while set, gravity stops
        /// accumulating and slowmo ramps down.
        /// </summary>
        private bool stretching;
        /// <summary>
        /// Displacement applied in the latest sling physics step; getHit derives enemy damage from
        /// its length and direction.
        /// </summary>
        private Vector3 slingingVector;
        public bool grounded;
        /// <summary>
        /// True from launch until checkSlinging sees a landing, a pending jump or a non-rising step
        /// on the ground.
        /// </summary>
        private bool slinging;
        public bool savedInRank;
        /// <summary>
        /// Camera forward captured each frame while stretching; sling turns it into the launch
        /// direction.
        /// </summary>
        private Vector3 posSling;
        private Vector3 slingDir;
        /// <summary>
        /// Time factor for sling motion and gravity: 1 normally, decaying toward 0.08 while
        /// stretching.
        /// </summary>
        private float slowmo;
        /// <summary>
        /// Charge built while stretching; sling copies it into flyingPower and clears it.
        /// </summary>
        private float shootingPower;
        /// <summary>
        /// Launch strength; move decays it by half of itself per scaled second and player input
        /// along the vertical axis adds to it.
        /// </summary>
        private float flyingPower;
        public Rigidbody rb;
        public GameObject power_bar;
        private GUIText text;
        /// <summary>
        /// Alpha of the full-screen flash after a pickup, counting down from 1 over one second.
        /// </summary>
        private float collectedCursor;
        public GameObject nextLevel;
        public GameObject fallingScreen;
        public GameObject cursorCircle;
        public GameObject sling_power_bar;
        public GameObject cursor;
        public GameObject damageDealtText;
        /// <summary>
        /// Pickups chained while the previous collectedValue was still positive; selects the pickup
        /// clip.
        /// </summary>
        private float collectingCombo;
        public GameObject invincible;
        /// <summary>
        /// Meter from 0 to maxPower: charging drains it, decreasePower refills it when not
        /// stretching, and the power bar shows it.
        /// </summary>
        private float power;
        public AudioSource[] sound;
        public AudioClip[] audioClip;
        /// <summary>
        /// Alpha of the fade-in overlay; Start sets it to 1 and guiManager lowers it by 1 per
        /// second.
        /// </summary>
        public float startingScreen;
        public GameObject highscore;
        public GameObject tempScore;
        /// <summary>
        /// Value of the latest hit: positive is damage sent to an enemy, negative is score lost;
        /// its sign also picks the overlay color.
        /// </summary>
        private float damageDealt;
        public GameObject timer;
        public GameObject collected;
        public GameObject bulbFillOne;
        public GameObject bulbFillTwo;
        public GameObject bulbFillThree;
        public GameObject collectingScreen;
        public enableHint collectingHint;
        public int maxCollectibles;
        /// <summary>
        /// Seconds left during which getHit deals no damage; the overlay alpha is this divided by
        /// 5.
        /// </summary>
        public float invincibility;
        /// <summary>
        /// Falls at 10 per second, so a value of 1 spaces enemy damage events 0.1 s apart.
        /// </summary>
        public float attackInvincibility;
        /// <summary>
        /// Cooldown after each launch, starting at 0.6 s; the Sling button cannot start a new
        /// charge until it runs out.
        /// </summary>
        public float canSling;
        /// <summary>
        /// Pending points from the latest pickup: set to 100, falls 20 per second, and banked into
        /// money on touching ground.
        /// </summary>
        public float collectedValue;
        public int money; //player score
        private LineRenderer lineRenderer;
        private bool slingedFOV;
        private bool branchesTouch;
        /// <summary>
        /// Score thresholds for the three bulbs of this level; guiManager compares them in
        /// ascending order.
        /// </summary>
        private int bulbOne;
        private int bulbTwo;
        private int bulbThree;
        /// <summary>
        /// Thresholds reached, 0 to 3, recomputed every frame; at least one is needed to advance.
        /// </summary>
        private int bulbTotal;
        private Image bulbFillColorOne;
        private Image bulbFillColorTwo;
        private Image bulbFillColorThree;
        private rankManager rank;

        //WALLJUMP
        private float canWallJump;
        /// <summary>
        /// canWallJump is a short window after a side hit while slinging; timerManager counts it
        /// down and uses this stored wall normal if Jump is pressed in time.
        /// </summary>
        private Vector3 wallJumpNormal;
        private groundJumpHintCode groundJumpHint;

        // Use this for initialization
        private void Start()
        {

            // Locks and hides the cursor and caps the frame rate at 60. Many per-frame steps below
            // multiply by Time.deltaTime * 60, so at that rate they equal their literal values per
            // frame.
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            Application.targetFrameRate = 60;

            lineRenderer = GetComponent<LineRenderer>();
            m_CharacterController = GetComponent<CharacterController>();
            m_Camera = Camera.main;
            m_Jumping = false;
            stretching = false;
            rb = GetComponent<Rigidbody>();
            collectedCursor = 0f;
            flyingPower = 0f;
            shootingPower = 0f;
            sound = new AudioSource[6];
            // GetComponents returns the AudioSources in component order; indices 0 through 5 are
            // used below.
            sound = GetComponents<AudioSource>();
            power = .5f;

            posSling = Vector3.zero;
            slowmo = 1f;
            grounded = false;
            slingingVector = Vector3.zero;

            //player score set to 0
            money = 0;

            canWallJump = 0;
            wallJumpNormal = new Vector3(0, 0, 0);
            invincibility = 0.0f;
            canSling = 0.0f;
            collectedValue = 0.0f;
            collectingCombo = 0;

            slingedFOV = false;

            // Levels are stored from index 0 while scene index 1 is the first level, hence the
            // minus one.
            bulbOne = LevelInformation.control.getBulb(Application.loadedLevel - 1, 1);
            bulbTwo = LevelInformation.control.getBulb(Application.loadedLevel - 1, 2);
            bulbThree = LevelInformation.control.getBulb(Application.loadedLevel - 1, 3);
            bulbTotal = 0;
            savedInRank = false;

            //Checks if everything got filled in
            if(m_WalkSpeed==0)
            {
                // Any tuning value still at zero gets a default here, so zero cannot be kept as a
                // deliberate inspector value.
                m_WalkSpeed=10;
            }
            if(m_RunSpeed==0)
            {
                m_RunSpeed=15;
            }
            if(m_JumpSpeed==0)
            {
                m_JumpSpeed=15;
            }
            if(m_GravityMultiplier==0)
            {
                m_GravityMultiplier=2;
            }
            if(maxShootingPower==0)
            {
                maxShootingPower=13;
            }
            if(raisingSpeedShootingPower==0)
            {
                raisingSpeedShootingPower = 0.19f;
            }
            if(raisingSpeedPower==0)
            {
                raisingSpeedPower = 0.0008f;
            }
            if(raisingSpeedTempPower==0)
            {
                raisingSpeedTempPower = 0.004f;
            }
            if(maxPower==0)
            {
                maxPower = .5f;
            }
            if(bounciness==0)
            {
                bounciness = .5f;
            }
            if(m_Camera==null)
            {
                // Falls back to the camera on the first child when no main camera is tagged.
                m_Camera = transform.GetChild(0).gameObject.GetComponent<Camera>();
            }
            // MouseLook must be initialised with both transforms before RotateView calls
            // LookRotation.
            m_MouseLook.Init(transform, m_Camera.transform);
            // HUD objects are found by name; if any is missing, the later calls through it throw.
            power_bar = GameObject.Find("powerbar");
            sling_power_bar = GameObject.Find("slingpowerbar");
            cursor = GameObject.Find("cursor");
            cursorCircle = GameObject.Find("cursorCircle");

            damageDealtText = GameObject.Find("damageDealtText");
            damageDealt = 0;
            invincible = GameObject.Find("invincible");

            fallingScreen = GameObject.Find("falling");

            highscore = GameObject.Find("highscore");
            collectedCount = 0;

            tempScore = GameObject.Find("tempScore");
            collected = GameObject.Find("collected");

            collectingScreen = GameObject.Find("collectingScreen");
            collectingHint = GameObject.Find("CollectingHint").GetComponent<enableHint>();
            branchesTouch = false;

            m_MoveDir = Vector3.zero;
            gravity = Vector3.zero;
            slingDir = Vector3.zero;
            slinging = false;

            startingScreen = 1;

            // Fixed at the child count when the scene starts; destroying collectibles later does
            // not change the target.
            maxCollectibles = GameObject.Find("COLLECTIBLES").transform.childCount;

            nextLevel = GameObject.Find("nextLevel");

            bulbFillOne = GameObject.Find("lightbulbFillOne");
            bulbFillTwo = GameObject.Find("lightbulbFillTwo");
            bulbFillThree = GameObject.Find("lightbulbFillThree");

            bulbFillColorOne = bulbFillOne.GetComponent<Image>();
            bulbFillColorTwo = bulbFillTwo.GetComponent<Image>();
            bulbFillColorThree = bulbFillThree.GetComponent<Image>();

            rank = GameObject.Find("RankList").GetComponent<rankManager>();
            groundJumpHint = GameObject.Find("groundJumpHint").GetComponent<groundJumpHintCode>();
        }


        // Update is called once per frame
        private void Update()
        {

            // While paused nothing here runs. Input is read before slingStretch, so a press can
            // start stretching and charge in the same frame. checkSlinging reads the grounded
            // state left by the latest physics step.
            if (!openHelp.pause.getPause())
            {
                RotateView();
                guiManager();
                checkMouseInput();
                checkKeyInput();
                if (stretching)
                {
                    slingStretch();
                }
                checkSlinging();
                jump();
                decreasePower();
                timerManager();
                if (slingedFOV)
                    slingFOV();
            }
        }


        private void FixedUpdate()
        {
            if (!openHelp.pause.getPause())
            {
                // Movement runs only in physics steps, where Time.deltaTime gives the fixed step
                // length.
                move();
            }
        }

        /// <summary>
        /// Besides drawing the HUD, this also changes game state every frame: the power refill
        /// rate, banking pending points, bulbTotal, saving the rank, unlocking levels and loading
        /// the next scene on Enter.
        /// </summary>
        public void guiManager()
        {
            
            //scaling the powerbar. maxPower is 0.5 so we have to scale it with 2
            power_bar.transform.localScale = new Vector3(power * (1.0f / maxPower), power_bar.transform.localScale.y, power_bar.transform.localScale.z);
            // During cooldown the bar is white; otherwise its color lerps between the two colors
            // as power goes from 0.05 to 0.3, for example halfway at power 0.175. Lerp clamps, so
            // below 0.05 it stays at the first color.
            if (canSling > 0)
            {
                power_bar.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }
            else if (power < 0.3f)
            {
                power_bar.GetComponent<Image>().color = Color.Lerp(new Color(1 / 255.0f, 156 / 255.0f, 140 / 255.0f), new Color(1, 172 / 255.0f, 22 / 255.0f), (power - 0.05f) / 0.25f);
            }
            else
            {
                power_bar.GetComponent<Image>().color = new Color(1, 172 / 255.0f, 22 / 255.0f);
            }

            // Power refills faster on the ground than in the air.
            if (grounded)
            {
                raisingSpeedPower = 0.002f;
            }
            else
            {
                raisingSpeedPower = 0.0008f;
            }

            //Collectibles
            if (collectedCursor > 0)
            {
                // The overlay is resized to the screen every frame so it still covers it after a
                // resolution change.
                collectingScreen.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
                collectingScreen.GetComponent<Image>().color = new Color(1f, 1f, 1f, collectedCursor);
                collectedCursor -= 1 * Time.deltaTime;
            }
            else
            {
                collectingScreen.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            }

            if (canSling > 0)
            {

                // Over the first 0.3 s of the 0.6 s cooldown the circle fades out: canSling 0.45
                // gives alpha 0.5. Over the last 0.3 s it fades back in with the first color at
                // scale 3: canSling 0.15 gives alpha 0.5.
                if (canSling > 0.3f)
                {
                    Color alpha = cursorCircle.GetComponent<SpriteRenderer>().color;
                    alpha.a = (canSling - 0.3f) / 0.3f;
                    cursorCircle.GetComponent<SpriteRenderer>().color = alpha;
                }
                else if (canSling <= 0.3f)
                {
                    cursorCircle.GetComponent<SpriteRenderer>().color = new Color(1 / 255.0f, 156 / 255.0f, 140 / 255.0f, 1 - canSling / 0.3f);
                    cursorCircle.transform.localScale = new Vector3(3, 3, 3);
                }
            }
            else
            {
                // Outside cooldown the circle grows from 3 to 5 as the charge fills, for example 4
                // at 6.5 of 13. Its color reaches the second color at maxShootingPower minus 3,
                // which is 10 with the default cap.
                cursorCircle.transform.localScale = new Vector3((shootingPower / maxShootingPower) * 2 + 3, (shootingPower / maxShootingPower) * 2 + 3, 1);
                cursorCircle.GetComponent<SpriteRenderer>().color = Color.Lerp(new Color(1 / 255.0f, 156 / 255.0f, 140 / 255.0f, 1), new Color(1f, 172 / 255.0f, 22 / 255.0f), shootingPower / (maxShootingPower - 3));
            }

            if (canWallJump > 0)
            {
                // Tints the cursor while the wall-jump window is open.
                cursor.GetComponent<Image>().color = new Color(1, 172 / 255.0f, 22 / 255.0f);
            }
            else
            {
                cursor.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }
            //damageDealtText
            if (damageDealtText.transform.localScale.x <= 0)
                damageDealtText.GetComponent<Text>().text = string.Empty;
            // Shown hit text shrinks by 1 per second; once its scale reaches zero the text is
            // cleared, which stops the shrinking until getHit resets the scale to 1.
            if (damageDealtText.GetComponent<Text>().text != string.Empty)
            {
                damageDealtText.transform.localScale -= new Vector3(1, 1, 1) * Time.deltaTime;
            }

            //invincible

            invincible.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
            // The overlay is red after losses or zero values and white after damage dealt; its
            // alpha peaks at 0.2 right after a hit.
            if (damageDealt <= 0)
                invincible.GetComponent<Image>().color = new Color(1f, 0, 0, invincibility / 5f);
            else
                invincible.GetComponent<Image>().color = new Color(1f, 1f, 1f, invincibility / 5f);

            /*Points
             * as soon as the player hotches the ground, the collectible points turn into the assigned value. 
             */

            if ((grounded) && (collectedValue > 0))
            {
                // Pending points are truncated to int when banked. For example, landing 1.5 s
                // after a pickup banks 100 - 30 = 70.
                getPoints((int)collectedValue);
                collectedValue = 0;
            }
            {

                //Points
                highscore.GetComponent<Text>().text = string.Empty + money;
                if (collectedValue > 0)
                {
                    // Shows points still pending while airborne.
                    tempScore.GetComponent<Text>().text = "+" + (int)collectedValue;
                }
                else
                {
                    tempScore.GetComponent<Text>().text = string.Empty;
                }

                collected.GetComponent<Text>().text = collectedCount + "/" + maxCollectibles;
                //falling Screen
                fallingScreen.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
                // The fade-in and the falling overlay share one image; when both apply, the
                // falling color is written last and wins.
                if (startingScreen > 0)
                {
                    fallingScreen.GetComponent<Image>().color = new Color(1f, 1f, 1f, startingScreen);
                    startingScreen -= 1 * Time.deltaTime;
                }
                if (transform.position.y < -40)
                {
                    // Alpha grows linearly below y = -40: 0 at -40, 0.5 at -70, 1 at -100.
                    fallingScreen.GetComponent<Image>().color = new Color(1f, 1f, 1f, (-transform.position.y - 40) / 60);
                }

                if (openHelp.pause.getSoundOn())
                {
                    // Below y = -20, sound[3] loops clip 12 with volume rising by the square of
                    // depth. For example, at y = -50 the volume is (30/60)^2 = 0.25. Above that
                    // line it stops.
                    if (transform.position.y < -20)
                    {
                        if (!sound[3].isPlaying)
                        {
                            sound[3].clip = audioClip[12];
                            sound[3].Play();
                        }
                        sound[3].volume = ((-transform.position.y - 20) / 60) * ((-transform.position.y - 20) / 60);
                    }
                    else
                    {
                        if (sound[3].isPlaying) sound[3].Stop();
                    }


                    // A second layer on sound[4] starts at y = -45 with the same quadratic curve.
                    if (transform.position.y < -45)
                    {
                        if (!sound[4].isPlaying)
                        {
                            sound[4].clip = audioClip[13];
                            sound[4].Play();
                        }
                        sound[4].volume = ((-transform.position.y - 45) / 60) * ((-transform.position.y - 45) / 60);
                    }
                    else
                    {
                        if (sound[4].isPlaying) sound[4].Stop();
                    }
                }
                //goal reached!
                if ((collectedCount >= maxCollectibles) && (collectedValue <= 0))
                {
                    nextLevel.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f);
                    if (LevelInformation.control.getPlayerName() != string.Empty && !savedInRank)
                    {
                        LevelInformation.control.setRank(Application.loadedLevel - 1, money, LevelInformation.control.getPlayerName());
                        LevelInformation.control.setMaxHighscore(Application.loadedLevel - 1, money);
                        savedInRank = true;
                        rank.refresh();
                    }
                    // Reaching the first threshold unlocks the next scene index, and only raises
                    // openedLevels, never lowers it.
                    if (bulbTotal >= 1)
                    {
                        if (1 + Application.loadedLevel > LevelInformation.control.openedLevels)
                        {
                            LevelInformation.control.setOpenedLevels(1 + Application.loadedLevel);
                        }

                        // Scene index 5 gets a longer message and returns to scene 0 on Enter; any
                        // other index loads the following scene.
                        if(Application.loadedLevel == 5)
                        {
                            nextLevel.GetComponent<Text>().fontSize = 20;
                            if(bulbTotal == 1)
                            {
                                nextLevel.GetComponent<Text>().text = "LEVEL DONE!\n YOU HAVE COLLECTED ENOUGH ENERGY TO HELP THE LAB! \n MAKE A SCREENSHOT IN THE MENU AND SHARE YOUR SCORES ON OUR BLOG \n \nPRESS -ENTER- TO RETURN";
                            }
                            if(bulbTotal == 2)
                            {
                                nextLevel.GetComponent<Text>().text = "WELL DONE!\n YOU HAVE COLLECTED ENOUGH ENERGY TO HELP THE LAB! \n MAKE A SCREENSHOT IN THE MENU AND SHARE YOUR SCORES ON OUR BLOG \n \nPRESS -ENTER- TO RETURN";
                            }
                            if(bulbTotal == 3)
                            {
                                nextLevel.GetComponent<Text>().text = "INCREDIBLE!\n YOU HAVE COLLECTED ENOUGH ENERGY TO HELP THE LAB! \n MAKE A SCREENSHOT IN THE MENU AND SHARE YOUR SCORES ON OUR BLOG \n \nPRESS -ENTER- TO RETURN";
                            }
                        }
                        else
                        {
                            nextLevel.GetComponent<Text>().fontSize = 23;
                            if(bulbTotal == 1)
                            {
                                nextLevel.GetComponent<Text>().text = "LEVEL DONE! \n PRESS -ENTER- TO CONTINUE";
                            }
                            if(bulbTotal == 2)
                            {
                                nextLevel.GetComponent<Text>().text = "WELL DONE! \n PRESS -ENTER- TO CONTINUE";
                            }
                            if(bulbTotal == 3)
                            {
                                nextLevel.GetComponent<Text>().text = "INCREDIBLE! \n PRESS -ENTER- TO CONTINUE";
                            }
                        }
                        if (Input.GetKeyDown(KeyCode.Return))
                        {
                            int currentLevel = Application.loadedLevel;
                            if (currentLevel != 5)
                                Application.LoadLevel(currentLevel + 1);
                            else
                            {
                                Application.LoadLevel(0);
                            }
                        }
                    }
                    else
                    {
                        // Below the first threshold Enter does nothing and only a reload with R
                        // remains.
                        nextLevel.GetComponent<Text>().text = "SORRY, NOT ENOUGH POINTS \n PRESS -R- TO RETRY";
                    }
                    if (!collectingHint.isEnabled())
                    {

                        // The hint is enabled once, the first frame the goal condition holds.
                        collectingHint.enable(true);
                    }
                }
                else
                {
                    nextLevel.GetComponent<Text>().text = string.Empty;
                }
                // Fills bulbs in sequence; the current bulb's height is the fraction of the way
                // between the previous and next threshold. For example, with thresholds 100 and
                // 300 and money 200, bulb two is half full. Reached bulbs are opaque and others
                // half transparent.
                if (bulbOne > money)
                {
                    bulbTotal = 0;
                    bulbFillOne.transform.localScale = new Vector3(1f, ((float)money/(float)bulbOne), 1f);
                    bulbFillTwo.transform.localScale = new Vector3(1f, 0, 1f);
                    bulbFillThree.transform.localScale = new Vector3(1f, 0, 1f);
                    bulbFillColorOne.color = new Color(1f, 1f, 1f, 0.5f);
                    bulbFillColorTwo.color = new Color(1f, 1f, 1f, 0.5f);
                    bulbFillColorThree.color = new Color(1f, 1f, 1f, 0.5f);
                }
                else if(bulbTwo > money)
                {
                    bulbTotal = 1;
                    bulbFillOne.transform.localScale = new Vector3(1f, 1f, 1f);
                    bulbFillTwo.transform.localScale = new Vector3(1f, ((float)(money-bulbOne)/(float)(bulbTwo-bulbOne)), 1f);
                    bulbFillThree.transform.localScale = new Vector3(1f, 0, 1f);
                    bulbFillColorOne.color = new Color(1f, 1f, 1f, 1f);
                    bulbFillColorTwo.color = new Color(1f, 1f, 1f, 0.5f);
                    bulbFillColorThree.color = new Color(1f, 1f, 1f, 0.5f);
                }
                else if (bulbThree > money)
                {
                    bulbTotal = 2;
                    bulbFillOne.transform.localScale = new Vector3(1f, 1f, 1f);
                    bulbFillTwo.transform.localScale = new Vector3(1f, 1f, 1f);
                    bulbFillThree.transform.localScale = new Vector3(1f, ((float)(money-bulbTwo)/(float)(bulbThree-bulbTwo)), 1f);
                    bulbFillColorOne.color = new Color(1f, 1f, 1f, 1f);
                    bulbFillColorTwo.color = new Color(1f, 1f, 1f, 1f);
                    bulbFillColorThree.color = new Color(1f, 1f, 1f, 0.5f);
                }else{
                    bulbTotal = 3;
                    bulbFillOne.transform.localScale = new Vector3(1f, 1f, 1f);
                    bulbFillTwo.transform.localScale = new Vector3(1f, 1f, 1f);
                    bulbFillThree.transform.localScale = new Vector3(1f, 1f, 1f);
                    bulbFillColorOne.color = new Color(1f, 1f, 1f, 1f);
                    bulbFillColorTwo.color = new Color(1f, 1f, 1f, 1f);
                    bulbFillColorThree.color = new Color(1f, 1f, 1f, 1f);
                }
            }
        }

        //Begins Slinging
        private void slingStretch()
        {
            // Runs every frame while stretching. It aims the launch at the current camera forward,
            // so the player can steer the shot by looking around until release.
            m_Jumping = false;

            Vector3 cameraForward = m_Camera.transform.forward;
            posSling = cameraForward;
            //raising Shooting Power
            if (power > 0.0f)
            {
                if (shootingPower < maxShootingPower)
                {
                    // The charge grows by r - s^2 / ((max^2 + 15) / r) per 60 fps frame. With r =
                    // 0.19 and max = 13 the divisor is about 968, so the step is 0.19 at s = 0 and
                    // about 0.087 at s = 10, slowing the charge as it nears the cap.
                    shootingPower += (raisingSpeedShootingPower - shootingPower * (shootingPower / ((maxShootingPower * maxShootingPower + 15.0f) / raisingSpeedShootingPower))) * Time.deltaTime * 60;
                }
                // Charging drains power by 0.18 per second, so a full 0.5 meter lasts about 2.8 s.
                power -= 0.003f * Time.deltaTime * 60;
            }
            else if (shootingPower > 0.0f)
            {
                // With power empty the charge bleeds away at 3.6 per second; when both reach zero
                // the sling fires by itself.
                shootingPower -= 0.06f * Time.deltaTime * 60;
            }


            if (slingedFOV)
            {
                slingedFOV = false;
            }


            // Widens the view with the charge: 80 + s^2 / max, so 83.25 at 6.5 and 93 at 13.
            if(shootingPower < maxShootingPower)
                m_Camera.fieldOfView = 80 + (shootingPower * shootingPower) / maxShootingPower;

            if (shootingPower <= 0 && power <= 0)
                sling();
        }

        /// <summary>
        /// Releases a charge: starts the 0.6 s cooldown, clears gravity, switches from stretching
        /// to slinging and hands the charge to flyingPower.
        /// </summary>
        private void sling()
        {
            canSling = 0.6f;
            m_Jumping = false;
            gravity = new Vector3(0, 0, 0);
            slinging = true;
            stretching = false;
            // Adds an upward bias of 0.75 / shootingPower before normalising: about 0.06 for a
            // full charge of 13 and 0.75 for a charge of 1, so weak shots tilt up more.
            slingDir = (posSling + new Vector3(0f, 0.25f / (shootingPower / 3), 0)).normalized;
            if (shootingPower > maxShootingPower)
                shootingPower = maxShootingPower;
            flyingPower = shootingPower;
            shootingPower = 0f;

            // slingFOV eases the widened view back to 80 over the next frames.
            slingedFOV = true;

            // Strong launches above half the cap play a random clip from index 4 upward, weaker
            // ones above 1 from index 2 upward, and the weakest only mute sound[2], cutting off
            // the charge sound.
            if (flyingPower > 1)
            {
                if (flyingPower > maxShootingPower / 2)
                    PlaySound((int)(Random.value * 3)+4);
                else
                    PlaySound((int)(Random.value * 2)+2);
            }
            else
            {
                sound[2].volume = 0;
            }
        }

        //Ends Slinging

        private void slingFOV()
        {
            // Eases toward 79 rather than 80, so the view crosses 80 in finite time and then snaps
            // to it. For example, at 93 and 60 fps one frame removes 14 * 8 / 60, about 1.87.
            if (m_Camera.fieldOfView > 80)
            {
                    m_Camera.fieldOfView -= (m_Camera.fieldOfView - 79) * 8 * Time.deltaTime;
            }else
            {
                m_Camera.fieldOfView = 80;
                slingedFOV = false;
            }
        }

        //Basic Movement of the player character
        private void move()
        {
            float speed;
            // GetInput also records grounded into m_PreviouslyGrounded before the ground test
            // below updates it.
            GetInput(out speed);

            // always move along the camera forward as it is the direction that it being aimed at
            Vector3 desiredMove = transform.forward * m_Input.y + transform.right * m_Input.x;

            Debug.DrawLine(transform.position, transform.position + desiredMove);
            Debug.DrawLine(transform.position, transform.position + Vector3.down * (m_CharacterController.height / 2.5f), Color.red);

            RaycastHit hitInfo;
            // The ground test casts the controller's radius down by height / 2.5 and counts only
            // objects tagged platform.
            if (Physics.SphereCast(transform.position, m_CharacterController.radius, Vector3.down, out hitInfo,
                               m_CharacterController.height / 2.5f))
            {


                if (hitInfo.collider.gameObject.tag == "platform")
                {
                    grounded = true;
                    // On slopes steeper than 45 degrees, a walking player is pushed along the
                    // surface normal so they slide off.
                    if (!slinging && Vector3.Angle(hitInfo.normal, Vector3.up) > 45 && Vector3.Angle(hitInfo.normal, Vector3.up) < 90)
                    {
                        desiredMove += hitInfo.normal.normalized * 0.3f * Time.deltaTime * 60;
                        Debug.DrawLine(transform.position, transform.position + hitInfo.normal, Color.white);
                    }
                }
                else
                    grounded = false;
            }
            else
                grounded = false;

            Debug.DrawLine(transform.position, transform.position + desiredMove, Color.yellow);

            // Only the horizontal part of the input direction is scaled by speed; vertical motion
            // comes from gravity.
            m_MoveDir.x = desiredMove.x * speed;
            m_MoveDir.z = desiredMove.z * speed;

            // Consumes the jump requested in Update by replacing vertical velocity with
            // m_JumpSpeed.
            if (m_Jump)
            {
                gravity.y = m_JumpSpeed;
                PlaySound(1);
                grounded = false;
                m_Jump = false;
                m_Jumping = true;
            }
            else if (!stretching)
            {
                // Gravity is frozen while stretching, so the player hangs in the air while
                // charging.
                gravity += Physics.gravity * m_GravityMultiplier * slowmo * Time.deltaTime;
            }
            if (stretching)
            {
                // Slowmo drops 0.08 per 60 fps frame and stops once at or below 0.08, and it
                // returns to 1 when not stretching.
                if (slowmo > .08f)
                    slowmo -= 0.08f * Time.deltaTime * 60;
            }
            else if(!branchesTouch)
                slowmo = 1f;

            if (slinging || stretching)
            {
                // While slinging, horizontal input turns the launch by up to 8 degrees per second
                // about the vertical axis, and vertical input raises or lowers flyingPower.
                slingDir = Quaternion.AngleAxis(m_Input.x * 8 * Time.deltaTime, Vector3.up) * slingDir;
                flyingPower += m_Input.y * Time.deltaTime;

                // The velocity along slingDir is 0.9 * flyingPower squared, for example 90 units
                // per second at power 10, plus gravity and an eighth of the walking velocity, all
                // scaled by slowmo.
                slingingVector = (slingDir.normalized * (flyingPower * flyingPower * .9f) + gravity + m_MoveDir / 8)* Time.deltaTime*slowmo;

                m_CharacterController.Move(slingingVector);
                // This makes flyingPower decay exponentially, by about 39 percent per second at
                // slowmo 1.
                flyingPower -= (flyingPower * .5f) * slowmo * Time.deltaTime;
            }
            else
            {
                // Normal walking applies horizontal speed plus accumulated gravity.
                m_CharacterController.Move((m_MoveDir + gravity) * Time.deltaTime);
            }
        }



        /// <summary>
        /// Jump is read in Update because GetButtonDown is true only for one frame. The request
        /// waits in m_Jump until the next physics step, and a new one is only read while grounded
        /// and not charging.
        /// </summary>
        private void jump()
        {
            if (!m_Jump && grounded && !stretching)
            {
                m_Jump = CrossPlatformInputManager.GetButtonDown("Jump");
            }

            if (m_CharacterController.velocity.y < 0 && grounded)
            {
                // The jump flag clears once the player is descending on the ground, which lets
                // GetInput pin gravity again.
                m_Jumping = false;
            }
        }

        //basic GetInput: Horizontal and Vertical Axis
        private void GetInput(out float speed)
        {
            // Read input
            float horizontal = CrossPlatformInputManager.GetAxisRaw("Horizontal");
            float vertical = CrossPlatformInputManager.GetAxisRaw("Vertical");

            m_IsWalking = !Input.GetButton("Sprint");
            // Holding Sprint selects the run speed.
            speed = !m_IsWalking ? m_RunSpeed : m_WalkSpeed;
            m_Input = new Vector2(horizontal, vertical);

            // normalize input if it exceeds 1 in combined length:
            if (m_Input.sqrMagnitude > 1)
            {
                // Diagonal input such as (1, 1) becomes about (0.707, 0.707), so diagonals are not
                // faster.
                m_Input.Normalize();
            }

            if (grounded && !m_Jumping)
            {
                // Pins vertical velocity at -5 on the ground so the controller stays pressed to it
                // instead of accumulating gravity.
                gravity = new Vector3(0, -5, 0);
            }

            // Grounded is updated after this in move, so the pair describes the change made by the
            // latest physics step.
            m_PreviouslyGrounded = grounded;
        }

        //Check if the platform is getting hit and if the player is slinging the player is getting more or less power
        private void checkSlinging()
        {
                // Landing after being airborne ends the sling, clears launch power and restores
                // the default charge cap. The pair can persist over several frames until the next
                // physics step, and PlaySound(0) does not restart a clip that is already playing.
                if (!m_PreviouslyGrounded && grounded)
                {
                    flyingPower = 0;
                    slinging = false;
                    maxShootingPower = 13f;
                    PlaySound(0);

                }
                // A pending jump ends the sling before move applies it.
                if (m_Jump)
                {
                    slinging = false;
                }
                if (m_PreviouslyGrounded && grounded)
                {
                    // Rebuilds the sling velocity without moving; if its vertical part is zero or
                    // downward while on the ground, the sling ends.
                    Vector3 desiredMove = (slingDir.normalized * (flyingPower * flyingPower * .9f) + gravity + m_MoveDir / 8) * slowmo;
                    if (desiredMove.y * Time.deltaTime + transform.position.y <= transform.position.y)
                    {
                        flyingPower = 0;
                        slinging = false;
                    }
                    
                }

        }

        /// <summary>
        /// CharacterController.Move reports each contact here during move.
        /// </summary>
        private void OnControllerColliderHit(ControllerColliderHit hit)
        {
            if (hit.gameObject.tag == "platform")
            {
                // The equality check matches only a pure ceiling hit, not a combined flag such as
                // Sides plus Above.
                if (m_CharacterController.collisionFlags == CollisionFlags.Above)
                {
                    Vector3 currentVelocity = m_CharacterController.velocity;
                    if(currentVelocity.y > 0)
                    {
                        gravity.y = 0;
                        // A ceiling hit while rising stops upward velocity and blends the
                        // reflected direction (weight 1/3) with the old one (weight 1/8). It also
                        // scales launch power by bounciness, halving it with the default.
                        slingDir = (Vector3.Reflect(slingDir, hit.normal) / 3 + slingDir/8).normalized;
                        flyingPower = flyingPower * bounciness;
                    }
                    m_Jumping = false;

                }
                else if (m_CharacterController.collisionFlags == CollisionFlags.Sides)
                {
                    // The scaling before normalize cancels out, so the new direction is the plain
                    // reflection off the wall.
                    slingDir = (Vector3.Reflect(slingDir, hit.normal) / 2 * 0.1f).normalized;
                    flyingPower = flyingPower * bounciness;
                    if (slinging)
                        if (flyingPower >= 1)
                        {
                            // The wall-jump window shrinks as power grows: 0.8 / flyingPower
                            // seconds, so 0.2 s at power 4 and 0.1 s at power 8.
                            canWallJump = 0.2f / (flyingPower / 4);
                            wallJumpNormal = hit.normal;
                        }
                }
            }
            else if (hit.gameObject.tag == "enemy" || hit.gameObject.tag == "trap" || hit.gameObject.tag == "bottom" || hit.gameObject.tag == "enemyBallTrap")
            {
                // getHit applies damage and knockback first. Only enemies then get bounced and, if
                // the hit value is positive and the 0.1 s attack gap has passed, lose life through
                // messages sent by method name.
                getHit(hit.gameObject);
                if (hit.gameObject.tag == "enemy")
                {
                    hit.collider.SendMessage("setBounce", 3);
                    if (damageDealt > 0 && attackInvincibility <= 0)
                    {
                        hit.collider.SendMessage("loseLife", damageDealt);
                        hit.collider.SendMessage("PlaySound", (int)(Random.value * 3) + 4);
                        attackInvincibility = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Public so other objects can also report hits. Damage is only computed outside the
        /// invincibility window, but the knockback below applies on every call.
        /// </summary>
        public void getHit(GameObject hit)
        {
            if (invincibility <= 0)
            {
                if (slinging)
                {
                    if (hit.tag == "enemy")
                    {
                        // A sling hit scores 50 per unit of step length plus 25 times the vertical
                        // direction, minus 50. For example, a step of length 2 straight down gives
                        // 100 - 25 - 50 = 25.
                        damageDealt = (int)(slingingVector.magnitude * 50 + (slingingVector.normalized.y * 25) - 50f);
                    }
                }
                else
                {
                    if (hit.tag == "enemy")
                    {
                        // A walking hit scores speed minus 50, so any speed below 50 gives a
                        // negative value, which costs points.
                        damageDealt = (int)(m_CharacterController.velocity.magnitude - 50);
                    }
                }
                if (hit.tag == "trap")
                {
                    damageDealt = -20;
                }
                if (hit.gameObject.tag == "enemyBallTrap")
                {
                    damageDealt = -10f;
                }
                damageDealtText.GetComponent<Text>().text = string.Empty + damageDealt;
                damageDealtText.transform.localScale = new Vector3(1, 1, 1);
                // Negative values come off the score, and a score at or below zero reloads the
                // scene.
                if (damageDealt < 0)
                {
                    getPoints((int)damageDealt);
                    if (money <= 0)
                    {
                        Application.LoadLevel(Application.loadedLevel);
                    }
                }
                invincibility = 1;
            }
            if (!slinging)
            {
                // A hit while not slinging forces a launch so the knockback below uses the sling
                // motion.
                sling();
                stretching = false;
                m_Jumping = false;
                slinging = true;
            }
            // Knockback power keeps a sixth of the current power plus 5; for example, 12 becomes
            // 7.
            flyingPower = flyingPower / 6 + 5;
            gravity.y = 0;
            if (hit.gameObject.tag == "bottom")
            {
                // The bottom tag always reloads the scene.
                Application.LoadLevel(Application.loadedLevel);
            }
            else
            {
                slingDir = (transform.position - hit.transform.position).normalized;
            }
            // Pushes away from the hit object's position with an upward part of one fifth of the
            // height difference when above it; move normalizes the direction.
            if (transform.position.y - hit.transform.position.y > 0)
                slingDir += new Vector3(0, transform.position.y - hit.transform.position.y, 0) / 5;
        }


        /// <summary>
        /// Also called with negative values for losses, which play a random clip from index 10
        /// upward.
        /// </summary>
        public void getPoints(int addPoints)
        {
            money += addPoints; //Increase player score by Points
            if (addPoints < 0)
            {
                PlaySound((int)(Random.value * 2) + 10);
            }
        }

        /// <summary>
        /// Counts down the timers once per frame: invincibility and canSling 1 per second, pending
        /// points 20 per second (100 lasts 5 s), and the attack gap 10 per second.
        /// </summary>
        private void timerManager()
        {

            if (invincibility > 0)
                invincibility -= 1 * Time.deltaTime;
            if (canSling > 0)
                canSling -= 1 * Time.deltaTime;
            if (collectedValue > 0)
                collectedValue -= 20 * Time.deltaTime;
            if (attackInvincibility > 0)
                attackInvincibility -= 10 * Time.deltaTime;

            //Temporary Wall Bounce
            if (canWallJump > 0)
            {
                // Jump inside the window while slinging launches off the wall. For a normal of (1,
                // 0, 0), the direction is (0.5, 1, 0) normalized, about (0.447, 0.894, 0), at a
                // fixed power of 5.
                if (CrossPlatformInputManager.GetButtonDown("Jump") && slinging)
                {
                    slingDir = (wallJumpNormal / 2f + Vector3.up).normalized;
                    gravity = new Vector3(0, 0, 0);
                    flyingPower = 5.0f;
                    PlaySound(1);
                    canWallJump = 0;
                }
                canWallJump -= 1 * Time.deltaTime;
            }
            else
            {
                canWallJump = 0;
            }
        }



        private void OnTriggerEnter(Collider hit)
        {
            // A pickup made while the previous value is still pending extends the combo and banks
            // that remainder doubled at once, for example 120 if 60 was left, before pending
            // resets to 100.
            if (hit.gameObject.tag == "collectible")
            {
                collectedCursor = 1f;
                collectedCount += 1;
                if (collectedValue > 0)
                {
                    collectingCombo++;
                }
                else
                {
                    collectingCombo = 1;
                }
                playCollectingSound();
                if (collectedValue > 0)
                    getPoints((int)collectedValue*2);
                collectedValue = 100f;
                // Destroys the trigger's parent object, so each collectible's trigger collider
                // must sit on a child.
                Destroy(hit.gameObject.transform.parent.gameObject);
            }
        }
        private void OnTriggerExit(Collider hit)
        {
        }

        /// <summary>
        /// Runs in Update before input, so aiming updates first in each frame.
        /// </summary>
        private void RotateView()
        {
            //Mouse can rotate the view even if player is slinging
            m_MouseLook.LookRotation(transform, m_Camera.transform);
        }

        /// <summary>
        /// Holding Recharge Power while falling adds tempRate scaled by fall speed (full at 10 per
        /// second) minus the base rate. Combined with decreasePower, a fast airborne fall gains
        /// 0.004 per 60 fps frame. Rising or level motion instead drains power.
        /// </summary>
        private void addingTempPower()
        {
            Vector3 velocity = m_CharacterController.velocity;
            if (velocity.y < 0)
            {
                if (power < maxPower)
                    power += (raisingSpeedTempPower * (Mathf.InverseLerp(0f, 1f, -m_CharacterController.velocity.y/10f)) - raisingSpeedPower)*Time.deltaTime*60;
            }
            else if (power > 0)
            {
                power -= (raisingSpeedTempPower * (Mathf.InverseLerp(0f, 1f, m_CharacterController.velocity.y/3f)) + raisingSpeedPower) * Time.deltaTime * 60;
            }
        }

        /// <summary>
        /// Refills by the current base rate: 0.048 per second in the air and 0.12 on the ground, so
        /// an empty 0.5 meter fills in about 10.4 s or 4.2 s.
        /// </summary>
        private void decreasePower()
        {
            if (!stretching)
            {
                if (power < maxPower)
                    power += raisingSpeedPower * Time.deltaTime * 60;
            }
        }
        /// <summary>
        /// Routes clips to sources: 7 to 9 on sound[2], 2 to 6 on sound[0], and all others on
        /// sound[1], where index 0 does not restart a playing clip. Sources 0 to 2 are muted first,
        /// so only the chosen one plays at 0.5.
        /// </summary>
        private void PlaySound(int index)
        {
            if (openHelp.pause.getSoundOn())
            {
                if (index <= 9 && index >= 7)
                {
                    sound[1].volume = 0;
                    sound[2].volume = 0;
                    sound[0].volume = 0;
                    sound[2].clip = audioClip[index];
                    sound[2].Play();
                    sound[2].volume = .5f;
                }
                else if (index <= 6 && index >= 2)
                {
                    sound[1].volume = 0;
                    sound[2].volume = 0;
                    sound[0].volume = 0;
                    sound[0].clip = audioClip[index];
                    sound[0].Play();
                    sound[0].volume = .5f;
                }
                else if (index == 0)
                {
                    if(!sound[1].isPlaying)
                    {
                        sound[1].volume = 0;
                        sound[2].volume = 0;
                        sound[0].volume = 0;
                        sound[1].clip = audioClip[index];
                        sound[1].Play();
                        sound[1].volume = .5f;
                    }

                }else
                {
                    sound[1].volume = 0;
                    sound[2].volume = 0;
                    sound[0].volume = 0;
                    sound[1].clip = audioClip[index];
                    sound[1].Play();
                    sound[1].volume = .5f;
                }
            }
        }

        private void playCollectingSound()
        {
            if (openHelp.pause.getSoundOn())
            {
                if (collectingCombo > 0)
                {
                    // The clip index is 13 plus the combo, clamped from 14 to 17: combo 1 gives
                    // 14, and 4 or more gives 17.
                    sound[5].clip = audioClip[(int)Mathf.Clamp(13.0f + collectingCombo, 14.0f, 17.0f)];
                    sound[5].volume = .5f;
                    sound[5].Play();
                }
            }
        }
        public void checkKeyInput()
        {
            // Releasing R reloads the current scene at any time.
            if(Input.GetKeyUp("r"))
            {
                Application.LoadLevel(Application.loadedLevel);
            }
        }
        private void checkMouseInput()
        {
            // Holding Sling re-locks the cursor, for example after focus returns.
            if (Input.GetButton("Sling"))
            {
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }

            if (Input.GetButton("Sling") && canSling <= 0)
            {
                // A new charge needs the cooldown to be over. On the ground with the first child's
                // x Euler angle below 89, the circle turns red instead of charging; otherwise
                // charging starts once, with a sound from index 7 upward.
                if (grounded && transform.GetChild(0).eulerAngles.x < 89)
                    cursorCircle.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
                else
                {
                    if (!stretching)
                    {
                        stretching = true;
                        posSling =  Vector3.zero;
                        PlaySound((int)(Random.value * 3) +7);
                    }
                }

            }

            if (Input.GetButton("Recharge Power") && !stretching)
            {
                addingTempPower();
            }

            // Releasing Sling fires whatever charge has built up.
            if (Input.GetButtonUp("Sling") && stretching)
            {
                sling();
            }

            // The hint follows the exact red set above. guiManager rewrites the circle color
            // earlier each frame, so this works only in the same frame and with this order in
            // Update.
            if (cursorCircle.GetComponent<SpriteRenderer>().color == new Color(1, 0, 0, 1))
            {
                if (!groundJumpHint.isEnabled())
                {
                    groundJumpHint.show(true);
                }
            }
            else
            {
                if (groundJumpHint.isEnabled())
                {
                    groundJumpHint.show(false);
                }
            }
        }

        /// <summary>
        /// Read-only state for other scripts.
        /// </summary>
        public bool getSlinging()
        {
            return slinging;
        }
        public bool getStretching()
        {
            return stretching;
        }
        public float getYPos()
        {
            return transform.position.y;
        }
    }
}
