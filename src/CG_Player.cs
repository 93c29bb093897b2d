/*
 * Moves the player along the plane at z = 0 using a CharacterController. Update turns the CG_GM.Gm
 * key bindings and input axes into moveDirection, applies drag, gravity and the dash multiplier,
 * then calls Move. OnControllerColliderHit rewrites moveDirection for wall jumps, wall climbing
 * and head bumps. dashTimer briefly zeroes gravity and jumpSpeed and raises dashSpeed to 8, and
 * grounded frames restore CanDash only once dashSpeed is back to 1. PreKill freezes the player by
 * clearing update, and KillPlayer respawns it and sets update again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Use required components to Automatically add this component as a dependency
// (If not already added)
[RequireComponent (typeof(AudioSource))]

public class CG_Player : MonoBehaviour {

    public CameraShake cameraShake;

    //AUDIO
    [SerializeField]
    private AudioClip jumpClip;
    [SerializeField]
    private AudioClip landClip;
    [SerializeField]
    private AudioClip dashClip;
    [SerializeField]
    private AudioClip walkClip;
    [SerializeField]
    private AudioClip climbClip;

    /// <summary>
    /// One source plays every clip, so each Play replaces the clip currently playing. The walk and
    /// climb sounds start only while the source is idle, so they do not restart every frame.
    /// </summary>
    private AudioSource audioSource;

    //Animator
    private Animator animator;
    //SpriteRenderer
    private SpriteRenderer sprite;
    //Sprite Transform
    [SerializeField]
    private Transform spriteX;

	[SerializeField]
    public GameObject jumpDust; //Dust Particle
    [SerializeField]
    public GameObject trail; //Trail Particle

    private CharacterController controller; //Character Controller
    /// <summary>
    /// Velocity in units per second, before the dash multiplier. CG_LaunchingPlatform writes its y
    /// directly when the player enters its trigger.
    /// </summary>
    public Vector2 moveDirection = Vector2.zero; //Move Direction

    //SPAWNPOINT
	public Transform respawnPoint;

    [SerializeField]
    private float wallJumpForce = 35f;
	
	[SerializeField]
	private float speed = 1;
	[SerializeField]
	private float jumpSpeed = 25;
	[SerializeField]
	private float gravity = 100;

    /// <summary>
    /// grounded holds last frame's ground state so the first grounded frame can spawn dust.
    /// landCheck stays set through the airtime until the Land trigger fires.
    /// </summary>
    bool grounded;
    bool landCheck;

    public GameObject curRoom;
    public int deaths;
    public int treasures;

	/// <summary>
	/// Multiplies the whole move: 1 normally and 8 while dashTimer runs. Grounded frames test it to
	/// decide whether the dash is back.
	/// </summary>
	private float dashSpeed = 1;

    [SerializeField]
    private bool CanDash = true;

    private bool CanMove = true;
    public bool IsAlive = true;
    /// <summary>
    /// Gates all of Update; PreKill clears it and KillPlayer sets it again.
    /// </summary>
    public bool update = true;

    bool isRight = true;
    float vertMax = 10;

	// Called before the first frame
	void Start () 
	{
        update = true;
		CanMove = true;
        audioSource = GetComponent<AudioSource>();
        controller = GetComponent<CharacterController>();
        // Starts in the scene object named 0; GameObject.Find returns null when no active object
        // has that name.
        curRoom = GameObject.Find("0");
        animator = GetComponent<Animator>();
        sprite = GetComponentInChildren<SpriteRenderer>();
        Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update ()//Is Called once every frame
    {
        if (update) {
            //Horizontal drag
            if (Input.GetAxis("Left") != 0 || Input.GetAxis("Right") != 0 || Input.GetAxis("Horizontal") != 0)
            {
                // Drag is applied per frame, not per second. With no input an x of 10 falls to 7.5
                // and then 5.625, while holding a direction keeps 90.5 percent of it each frame.
                moveDirection.x *= 0.905f;
            }
            else
            {
                moveDirection.x *= 0.75f;
            }

            if (CanMove) //If player isn't stunned
            {

                // Pins z to 0 and clears rotation each frame, so only this frame's Move can push
                // the player far enough off the plane for the z check below to fire.
                transform.position = new Vector3(transform.position.x, transform.position.y, 0);
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

                if (controller.isGrounded) //if player is grounded
                {
                    // True only on the first grounded frame after being airborne. The dust spawns
                    // one unit lower and one unit further along negative z.
                    if (!grounded)
                    {
                        //Spawn Jump dust
                        if (jumpDust != null)
                            Instantiate(jumpDust, new Vector3(transform.position.x, transform.position.y - 1f, transform.position.z - 1f), Quaternion.identity);
                    }
                    grounded = true;
                    // Touching the ground gives back the dash once the running one is over.
                    CanDash = dashSpeed == 1;
                    #region Horizontal Input

                    // Keyboard input is read only when the stick axis is exactly 0; left wins when
                    // both keys are held.
                    if (Input.GetAxis("Horizontal") == 0) //If player isn't using joystick
                    {
                        if (Input.GetKey(CG_GM.Gm.left)) //if player press left
                        {
                            moveDirection += new Vector2(Input.GetAxis("Left"), 0); //move left
							// Flips the sprite and moves the spriteX child to a side-specific
							// offset. The stick path below flips the sprite but leaves that offset
							// alone.
							sprite.flipX = true;
							Vector3 spriteLeft = new Vector3(-0.12f, -0.1f);
							spriteX.localPosition = spriteLeft;
                            isRight = false;
                        }
                        else if (Input.GetKey(CG_GM.Gm.right)) //if player press right
                        {
                            moveDirection += new Vector2(Input.GetAxis("Right"), 0);//move right
							sprite.flipX = false;
							Vector3 spriteRight = new Vector3(0.17f, -0.1f);
							spriteX.localPosition = spriteRight;
                            isRight = true;
                        }
                    }
                    else //If player IS using joystick
                    {
                        moveDirection += new Vector2(Input.GetAxis("Horizontal"), 0); //move with joystick horizontally

						if(Input.GetAxis("Horizontal") > 0){ //if player moves right
							sprite.flipX = false;
                            isRight = true;
						}
						else if(Input.GetAxis("Horizontal") < 0){ //if player moves left
							sprite.flipX = true;
                            isRight = false;
						}
					}

                    // On the ground this scales both components of the vector, whereas the air
                    // branch scales only x.
                    moveDirection *= speed;

                    #endregion

					#region Animations

                    if (landCheck)
                    {
                        // Fires once per landing, because landCheck is set on every airborne frame
                        // and cleared here.
                        animator.SetTrigger("Land");
                        PlayLandClip();
                        landCheck = false;
                    }

                    // Starts the run animation and walk clip when a Left or Right axis moves with
                    // the stick at rest, or when the stick moves while either of those axes is at
                    // rest. Both cases need the source idle, so the walk sound repeats only after
                    // the previous clip ends.
                    if (((Input.GetAxis("Left") != 0 || Input.GetAxis("Right") != 0) && (Input.GetAxis("Horizontal") == 0 && !audioSource.isPlaying)) || ((Input.GetAxis("Left") == 0 || Input.GetAxis("Right") == 0) && (Input.GetAxis("Horizontal") != 0 && !audioSource.isPlaying)))
                    {
                        animator.SetBool("Run", true);
                        // The random pitch stays on the shared source, so the next jump, land or
                        // dash clip also plays at that pitch until another pitch is set.
                        audioSource.pitch = Random.Range(0.8f, 1.2f);
                        PlayWalkClip();
                    }
                    else if (Input.GetAxis("Left") == 0 && Input.GetAxis("Right") == 0 && Input.GetAxis("Horizontal") == 0 )
                    {
                        animator.SetBool("Run", false);
                    }

					#endregion

					#region Jumping

                    // Sets vertical speed to jumpSpeed, 25 by default. During a dash jumpSpeed is
                    // 0, so a jump then adds no lift.
                    if (Input.GetKeyDown(CG_GM.Gm.jump) || Input.GetButtonDown("Jump"))
                    {
						animator.SetTrigger ("Jump");
						animator.SetBool ("Run", false);
                        moveDirection.y = jumpSpeed;
                        PlayJumpClip();
                    }
                    #endregion
					
					#region Dash
                    if (CanDash)
                    {
                    	// Starts the camera shake, the trail particles, the dash sound and
                    	// dashTimer. dashTimer clears CanDash at once, so a second press during
                    	// the dash is ignored.
                    	if (Input.GetKeyDown(CG_GM.Gm.dash) || Input.GetButtonDown("Dash")){
                            StartCoroutine(cameraShake.Shake());
							StartCoroutine(DashTrail());
							PlayDashClip();
							StartCoroutine(dashTimer());
						}
                    }
                    #endregion
				
					#region Crouch/Slide

                    // The Crouch axis must read exactly 1 to count. Crouching squashes the whole
                    // object to 65 percent of its height.
                    if (Input.GetKey(CG_GM.Gm.crouch) || Input.GetAxis("Crouch") == 1) //If player crouch input
                    {
                        transform.localScale = new Vector3(1, 0.65f, 1);
                    }
                    else //if not
                    {
                        transform.localScale = new Vector3(1, 1, 1);
                    }

                    #endregion
                }

                else //if not grounded
                {
                    // Airborne frames arm the landing trigger and dust for the next ground
                    // contact.
                    landCheck = true;
                    grounded = false;
                    #region Horizontal Input

                    if (Input.GetAxis("Horizontal") == 0) //if not moving joystick
                    {
                        if (Input.GetKey(CG_GM.Gm.left)) //if player press left
                        {
                            moveDirection.x += Input.GetAxis("Left"); //move left
                        }
                        else if (Input.GetKey(CG_GM.Gm.right)) //if player press right
                        {
                            moveDirection.x += Input.GetAxis("Right"); //move right
                        }
                    }
                    else //if moving joystick
                    {
                        moveDirection.x += Input.GetAxis("Horizontal"); //move with joystick 
                    }

                    moveDirection.x *= speed;

                    #endregion

					#region Aerial Dash
                    // CanDash is restored only on the ground, so the player gets one dash per
                    // airtime.
                    if (CanDash)
                    {
                    	if (Input.GetKeyDown(CG_GM.Gm.dash) || Input.GetButtonDown("Dash"))
						{
                            StartCoroutine(cameraShake.Shake());
                            StartCoroutine(DashTrail());
                            PlayDashClip();
                            StartCoroutine(dashTimer());
						}
                    }
                    #endregion
                }

                #region Gravity

                // Falling speed is capped at 20. Otherwise each frame subtracts gravity times
                // deltaTime: at 100 and 0.016 s that is 1.6, so a jump of 25 peaks after about 16
                // frames. y can pass -20 for one frame before this clamp catches it.
                if (moveDirection.y < -20) //Maximum falling speed
                { 
                    moveDirection.y = -20;
                }
                else
                {
                    moveDirection.y -= gravity * Time.deltaTime; //Gravity 
                }
                #endregion

                // During a dash moveDirection already has length 8 and dashSpeed is 8. A level
                // dash therefore covers about 64 units per second, roughly 3.2 units over the 0.05
                // s window, less drag.
                controller.Move(moveDirection * dashSpeed * Time.deltaTime); //Move

                #region Kill Outside 3D Plane
                // Leaving the band between z -1 and 1 respawns the player directly through
                // KillPlayer, without PreKill.
                if (transform.position.z >= 1 || transform.position.z <= -1)
                    KillPlayer();
                #endregion
            }
        }
    }

    /// <summary>
    /// Called for each collider the controller touches during Move. Changes made to moveDirection
    /// here take effect on the next Update.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
            //WALL JUMP
            if (controller.collisionFlags == CollisionFlags.Sides)
            {
				if(Input.GetKeyDown(CG_GM.Gm.jump) || Input.GetButtonDown("Jump"))
				{
                    animator.SetTrigger("Jump");
                    PlayJumpClip();

                    Vector2 jumpDir = new Vector2();

                    // Compares the wall's pivot x with the player's: a wall to the left pushes
                    // right. The absolute value keeps that direction whatever the sign of
                    // wallJumpForce.
                    if (hit.transform.position.x < transform.position.x) //if hit on left side
                    {
                        jumpDir.x = Mathf.Abs(wallJumpForce); //player goes right
                    }
                    else //if hit on right side
                    {
                        jumpDir.x = -Mathf.Abs(wallJumpForce); //player goes left
                    }
                    
                    jumpDir.y = 20;

                    // Replaces the whole vector, dropping earlier momentum, so with the defaults
                    // the player leaves the wall at x of 35 or -35 and y of 20.
                    moveDirection = jumpDir;
				}

            }

            //WALLS
            if (hit.transform.tag == "Wall")
            {
                // Climbing needs a Wall tag, grab held by key or by the Grab axis at exactly 1,
                // and contact on the sides only.
                if (Input.GetKey(CG_GM.Gm.grab) || Input.GetAxis("Grab") == 1) //If player wallcleamb
                {
                    if (controller.collisionFlags == CollisionFlags.Sides) //If collider is a wall
                    {
                        if(controller.velocity.magnitude > 0.5 && !audioSource.isPlaying)
                        {
                            audioSource.pitch = Random.Range(0.9f, 1.1f);
                            PlayClimbClip();
                        }
                        // Resets y and then slides down slowly: with gravity 100 and 0.016 s that
                        // is -0.8. Holding up or down overrides it with 8 or -4.
                        moveDirection.y = 0;
                        moveDirection.y -= gravity / 2 * Time.deltaTime;
                        if (Input.GetAxis("Vertical") == 0) //If player not use joystick
                        {
                            if (Input.GetKey(CG_GM.Gm.up)) //Move vertically if player hold key
                            {
                                moveDirection.y = 8;
                            }
                            else if (Input.GetKey(CG_GM.Gm.down))
                            {
                                moveDirection.y = -4;
                            }
                        }
                        else //if player use a joystick
                        {
                            if(Input.GetAxis("Vertical") > 0) //if player moves up with stick
                            {
                                moveDirection.y = 8; //sets velocity
                            }
                            else if(Input.GetAxis("Vertical") < 0) //if player moves down with stick
                            {
                                moveDirection.y = -4; //set velocity
                            }
                        }
                        
                    }
                }
            }

            //HEAD HIT
            if (controller.collisionFlags == CollisionFlags.Above)
            {
                // The equality means only the top was hit, so upward speed stops at the ceiling.
                moveDirection.y = 0;
            }
            
            
    }

    IEnumerator DashTrail()
    {
        // Spawns four trail particles with a short wait before each one, so they land along the
        // player's path instead of at one point.
        for (int i = 0; i < 4; i++)
        {
            yield return new WaitForSeconds(0.01f);
            Instantiate(trail, new Vector3(transform.position.x, transform.position.y - 1f, transform.position.z - 1f), Quaternion.identity);
        }
    }

    IEnumerator dashTimer()
    {
        // Saves gravity and jumpSpeed so they can be restored after 0.05 seconds; zero gravity
        // keeps the dash straight.
        float origGravity = gravity;
        float origJumpSpeed = jumpSpeed;
        CanDash = false;
        dashSpeed = 8;
        jumpSpeed = 0;
        gravity = 0;

        float x = 0;
        float y = 0;
        // Reads direction the same way movement does: keys count only when the matching stick axis
        // is exactly 0.
        if (Input.GetAxis("Horizontal") == 0)
        {
            if (Input.GetKey(CG_GM.Gm.left))
            {
                x = Input.GetAxis("Left");
            }
            else if (Input.GetKey(CG_GM.Gm.right))
            {
                x = Input.GetAxis("Right");
            }
        }
        else
        {
            x = Input.GetAxis("Horizontal");
        }

        if (Input.GetAxis("Vertical") == 0)
        {
            if (Input.GetKey(CG_GM.Gm.up))
            {
                y = Input.GetAxis("Up");
            }
            else if (Input.GetKey(CG_GM.Gm.down))
            {
                y = Input.GetAxis("Down");
            }
        }
        else
        {
            y = Input.GetAxis("Vertical");
        }

        // With no direction held, the dash follows the facing, for example x = -1 after last
        // moving left.
        if (Input.GetAxis("Vertical") == 0 && Input.GetAxis("Horizontal") == 0 && !Input.GetKey(CG_GM.Gm.left) && !Input.GetKey(CG_GM.Gm.right) && !Input.GetKey(CG_GM.Gm.up) && !Input.GetKey(CG_GM.Gm.down))
        {
            if (isRight){
                x = 1;
            }
            else{
                x = -1;
            }
        }  

        Vector2 newVector = new Vector2(x, y);
        // Normalizing makes diagonal dashes as fast as straight ones: (1, 1) becomes about (0.71,
        // 0.71), then (5.66, 5.66) after scaling by 8. A zero vector stays zero.
        newVector.Normalize();
        newVector = newVector * dashSpeed;

        if(y > vertMax) //3d platformer doesn't need to go up as fast
        {
            y = vertMax;
        }

        // Replaces the whole velocity, so momentum from before the dash is dropped.
        moveDirection = newVector;

        yield return new WaitForSeconds(0.05f);
        jumpSpeed = origJumpSpeed;
        gravity = origGravity;
        // Setting dashSpeed back to 1 lets the next grounded frame set CanDash true again.
        dashSpeed = 1;
    }

    /// <summary>
    /// Freezes the player for the death animation: it stops Update, makes its collider a trigger,
    /// detaches it from any parent and zeroes velocity. KillPlayer must follow to respawn.
    /// </summary>
    public void PreKill()
    {
        update = false;
        IsAlive = false;
        GetComponent<Collider>().isTrigger = true;
        GetComponent<Animator>().SetTrigger("Kill");
        transform.parent = null;
        moveDirection *= 0;
    }

    /// <summary>
    /// Teleports to respawnPoint, makes the collider solid again, counts the death and turns update
    /// and dashing back on.
    /// </summary>
    public void KillPlayer()
    {
        transform.position = respawnPoint.position;
        GetComponent<Collider>().isTrigger = false;
        
        deaths++;
        IsAlive = true;
        update = true;
        CanDash = true;
    }
	
	/// <summary>
	/// Teleports to the respawn point with zero velocity, without counting a death or touching
	/// update.
	/// </summary>
	public void ResetPlayer() {
		moveDirection *= 0;
		transform.position = respawnPoint.position;
	}

	/// <summary>
	/// Each helper swaps the clip on the shared source and restarts it, cutting off whatever was
	/// playing.
	/// </summary>
	private void PlayJumpClip (){
		audioSource.clip = jumpClip;
		audioSource.Play();
	}

	private void PlayLandClip(){
		audioSource.clip = landClip;
		audioSource.Play();
	}

	private void PlayWalkClip(){
		audioSource.clip = walkClip;
		audioSource.Play();
	}
    
	private void PlayDashClip(){
		audioSource.clip = dashClip;
		audioSource.Play();
    }

    private void PlayClimbClip()
    {
        audioSource.clip = climbClip;
        audioSource.Play();
    }

}
