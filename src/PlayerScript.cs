/*
 * Drives a runner character whose lean angle, pushed by swipe or key input, tilts the body, sets
 * its sideways velocity and scrolls two ground textures to suggest forward motion. Holding Jump or
 * a long tap charges a jump that fires on release. Overcharging, leaning past the limits or
 * touching an obstacle sets fall. From then on, every frame keeps the ragdoll, score text, post
 * effects and slow motion active until the level reloads.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {
	public float speedXRun = 1.0f;

	public float beginningRandomTorqueAdd = 3f;

	public float leanControlStrength = 10.0f;	
	public float leanControlSwipStrength = 10.0f;
	private Vector3 leanVector;
	public Vector3 leanVectorVelocity;
	public float leanMaxToFall = 70.0f;
	public float leanBackMaxToFall = 30f;
	//jumping

	public bool fall = false;

	public MoveTexture groundTextureScript;
	public MoveTexture groundTextureScript2;
	public float moveTextureXSpeed = 2.0f;

	public float jumpSpeedFull = 15.0f;
	public float jumpBuildSpeed = 0.5f;
	
	private float textureSlowdownV = 0;
	private float textureSlowdownV2 = 0;
	public float resetTimeAfterFall = 2.5f;	
	
	public Swipe SwipeClass;
	
	private float currentJumpCharge = 0;
	private bool jumping;
	private bool rolling;
	CapsuleCollider capsuleCollider;
	public Animator animator;
	public GameObject mesh;
	public Rigidbody[] joints;
	bool haveSetIsKinematic;
	public CameraScript cameraScript;
	
	float slowmoDampV;
	public float cameraFOVSlowmo = 60.0f;
	public float dampToSlowmo = 0.5f;
	private float distance;
	public TextMesh scoreText;
	public TextMesh highscoreText;
	public TextMesh distanceText;
	public TextMesh JumpText;
	public SepiaToneEffect SepiaStuff;
	public Vignetting VignStuff;
	private float highScore;
	private float WhenDeathPlaysYouGottaWatch;
	public float slowmoScale = 0.3f;
	
	public AudioClip lowJump;
	public AudioClip mediumJump;
	public AudioClip highJump;

	public bool startedlongtap;
	public bool stoppedlongtap;
	public float longtapduration;
	// Use this for initialization
	void Start () {
		// PlayerPrefs.GetFloat returns 0 when no high score has been saved yet.
		highScore = PlayerPrefs.GetFloat ("HighScore");
		// Time settings survive a level reload, so the slow motion set during a fall must be
		// undone here.
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		capsuleCollider = gameObject.GetComponent<CapsuleCollider>();
	}
	// Update is called once per frame
	void Update () {
		leanVector += leanVectorVelocity *  Time.deltaTime;//apply acceleration
		// Multiplies each velocity component by 1 plus the lean's fraction of 90 degrees times
		// deltaTime: a lean of 45 at dt 0.02 gives 1.01, so lean velocity grows faster the further
		// the body already leans.
		leanVectorVelocity = new Vector3(leanVectorVelocity.x * (1 +  Mathf.InverseLerp(0, 90, Mathf.Abs(leanVector.x)) * Time.deltaTime), 0, leanVectorVelocity.z *  (1 + Mathf.InverseLerp(0, 90, Mathf.Abs(leanVector.z))*Time.deltaTime));//resistance 
		if (SwipeClass != null) { //swipe or key input
			if (SwipeClass.SwipeVectorTempX != 0 || SwipeClass.SwipeVectorTempY != 0) {
				// Swipe input replaces key input whenever either swipe component is nonzero; swipe
				// Y drives the forward lean (x) and negated swipe X drives the sideways lean (z).
				leanVectorVelocity += new Vector3 (SwipeClass.SwipeVectorTempY, 0, -SwipeClass.SwipeVectorTempX) * Time.deltaTime	* leanControlSwipStrength;
				
				} else {
				leanVectorVelocity += new Vector3 (Input.GetAxis ("Vertical"), 0, -Input.GetAxis ("Horizontal")) * Time.deltaTime	* leanControlStrength;//key input
			}
			} else {
			leanVectorVelocity += new Vector3 (Input.GetAxis ("Vertical"), 0, -Input.GetAxis ("Horizontal")) * Time.deltaTime	* leanControlStrength;//key input
		}	
		
		leanVector = new Vector3 (Mathf.Clamp(leanVector.x, -90, 90), 0, Mathf.Clamp(leanVector.z, -90, 90));//clamp player leaning
		
        if( WhenDeathPlaysYouGottaWatch != 0) {
            // Counts down in scaled time, so at the 0.3 slow-motion scale the 2 second value takes
            // about 6.7 real seconds; the reload check needs it to reach exactly 0, which
            // MoveTowards provides.
            WhenDeathPlaysYouGottaWatch = Mathf.MoveTowards(WhenDeathPlaysYouGottaWatch, 0.0f, Time.deltaTime);
	}
		
		
		if (!jumping && !fall) {
			// While airborne the textures keep their last speed; only ground contact lets forward
			// lean change it.
			groundTextureScript.moveSpeed = leanVector.x * -moveTextureXSpeed;
			groundTextureScript2.moveSpeed = leanVector.x * -moveTextureXSpeed;
		}
		
		if (fall) {//slowdown
			// Each texture needs its own SmoothDamp velocity reference, easing to a stop over
			// about 0.4 seconds.
			groundTextureScript.moveSpeed = Mathf.SmoothDamp(groundTextureScript.moveSpeed, 0, ref textureSlowdownV, 0.4f);
			groundTextureScript2.moveSpeed = Mathf.SmoothDamp(groundTextureScript2.moveSpeed, 0, ref textureSlowdownV2, 0.4f);
		}
		
		//jumping
		if (!jumping && !fall) { //no jumping or falling
			// && binds tighter than ||, so either Jump is held or a long tap is running; the
			// default build speed of 0.5 reaches a charge of 1 after 2 seconds.
			if (Input.GetButton ("Jump") || startedlongtap && !stoppedlongtap && longtapduration > 0) {
					currentJumpCharge += jumpBuildSpeed * Time.deltaTime;//build up throw strength
				}
			if (Input.GetButtonUp ("Jump") || longtapduration > 0 && stoppedlongtap) {
				startedlongtap = false;
				stoppedlongtap = false;
				longtapduration = 0;
					// Upward force scales with the charge: 0.4 gives 15 × 0.4 = 6; the animator
					// gets 1 below 0.2, 2 from 0.2 up to 0.5, and 3 from 0.5.
					rigidbody.AddForce (0, jumpSpeedFull * currentJumpCharge, 0);//jump!
					if (currentJumpCharge < 0.2f) {//set jump animation
						animator.SetInteger ("jump", 1);
					}
					if (currentJumpCharge < 0.5f && currentJumpCharge >= 0.2f) {
						animator.SetInteger ("jump", 2);
					}
					if (currentJumpCharge >= 0.5f) {
                    if( highJump ) {
                        audio.PlayOneShot(highJump);
				}
						animator.SetInteger ("jump", 3);
					}
					animator.SetBool ("jumping", true);
					currentJumpCharge = 0;
					jumping = true;
				}
			
			// Holding too long makes the character tumble: the current lean velocity is turned
			// into a spin.
			if (currentJumpCharge > 1) {//if to long charged then obby tumble
				rigidbody.angularVelocity = leanVectorVelocity * 0.2f;
				fall = true;
                WhenDeathPlaysYouGottaWatch = 2.0f;
			}
		}
		
		
		if (!jumping) {//no jumping then falling
			// The character falls when either lean exceeds 70 degrees either way, or leans
			// backward past 30; this is only checked while on the ground.
			if (Mathf.Abs(leanVector.x) > leanMaxToFall || Mathf.Abs(leanVector.z) > leanMaxToFall || leanVector.x < -leanBackMaxToFall) {
				if (!fall) {
					rigidbody.angularVelocity = leanVectorVelocity * 0.2f;
				}
				fall = true;
                WhenDeathPlaysYouGottaWatch = 2.0f;
			}
		}
		if (fall) {
			rigidbody.freezeRotation = false;
			leanVector = Vector3.zero;
			leanVectorVelocity = Vector3.zero;
			jumping = false;
			
			// The ragdoll switch runs once; the joints become physical and the mesh is detached
			// from this object.
			if( !haveSetIsKinematic) {
				for( var i = 0; i < joints.Length; i++) {
					joints[i].isKinematic = false;
				}
				mesh.transform.parent = null;
				animator.enabled = false;
				haveSetIsKinematic = true;
			}
			
			//counting highscore
			if (groundTextureScript.distance > highScore) {
				// highScore keeps the value loaded in Start, so the text below shows the previous
				// best, not the new one.
				PlayerPrefs.SetFloat("HighScore", Mathf.Round(groundTextureScript.distance));
			}
			//deactivate main text
			distanceText.renderer.enabled = false;
			JumpText.renderer.enabled = false;
			//set results
			scoreText.text = "Distance: " + Mathf.Round(groundTextureScript.distance).ToString();
			highscoreText.text = "HighScore: " + highScore.ToString();
			if(SepiaStuff) {
				SepiaStuff.enabled = true;
			}
			
			if(VignStuff) {
				VignStuff.intensity = 7;
				VignStuff.chromaticAberration = 37;
			}
			
			resetTimeAfterFall -= Time.deltaTime;
			// The timer or a button press asks for a reload, but it only happens once the death
			// countdown has finished.
			if(resetTimeAfterFall <= 0.0f || Input.GetButtonDown("Jump") || Input.GetButtonDown("Fire1"))
            {
                if( WhenDeathPlaysYouGottaWatch == 0.0f)
                {
				Application.LoadLevel(Application.loadedLevel);
			}
            }
			Time.timeScale = slowmoScale;
			
			// Scaling fixedDeltaTime with timeScale keeps 50 physics steps per real second, e.g.
			// 0.02 × 0.3 = 0.006.
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
			cameraScript.fallen = true;
			} else {
			rigidbody.freezeRotation = true;
			if (!jumping) {
				// Sideways lean becomes x velocity: a lean of −20 with speedXRun 1 moves the
				// character at +20.
				rigidbody.velocity = new Vector3(leanVector.z, 0, 0) * -speedXRun;
			}
			
			animator.SetFloat("speedX", leanVector.z);
			animator.SetFloat("speedZ", leanVector.x);
			transform.rotation = Quaternion.Euler(leanVector);
			}
		// The character is pinned to the z = 0 plane.
		transform.position = new Vector3(transform.position.x, transform.position.y, 0);
		}
	
	
		void OnCollisionEnter(Collision hit) {
			if (hit.transform.tag == "SideWall") {
				// At a wall, sideways lean is cleared and its velocity is doubled with its sign
				// forced to push back toward x = 0; at exactly x = 0 neither branch runs.
				if (transform.position.x < 0) {
					leanVector = new Vector3(leanVector.x, 0, 0);
					leanVectorVelocity = new Vector3(leanVectorVelocity.x, 0, -Mathf.Abs(leanVectorVelocity.z * 2));	
				}
				if (transform.position.x > 0) {
					leanVector = new Vector3(leanVector.x, 0, 0);
					leanVectorVelocity = new Vector3(leanVectorVelocity.x, 0, Mathf.Abs(leanVectorVelocity.z * 2));
				}
			}
			
			if (hit.transform.tag == "Ground") {
				// Landing clears the jump state so charging can start again.
				animator.SetInteger("jump", 0);
				animator.SetBool("jumping", false);
				jumping = false;
			}
			if (hit.transform.tag == "Obsticle") {
				fall = true;
                WhenDeathPlaysYouGottaWatch = 2.0f;
			}
		}
	}
