/*
 * Runs a 2D platformer player: FixedUpdate probes the ground and reads the horizontal axis, Update
 * turns that into velocity, jumps, facing, camera placement, HUD sprites and the lose state, and
 * the trigger and collision handlers change hearts, score and flags on contact. Score counts
 * collected stars up to 3. At 3, a key press or a downward stick starts a timed mode flagged by
 * Check_wolf, in which enemies are knocked away instead of hurting, while AUEtxt_transform slides
 * the A, U and E objects in and out. The shared flags kasanie, ostanovka and lose decide whether
 * input moves the body.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using CnControls;

public class characterController : MonoBehaviour {
	public int num_scene;
	public bool ad;
	public bool ad1;
	public AudioClip DaDa;
	public AudioClip ryk;
	public AudioClip polet;
	public AudioClip jump;
	public AudioClip bol1;
	public AudioClip bol2;
	public AudioClip dead;
	public AudioClip udar;
	public AudioClip shot;
	public AudioClip kran;
	public AudioClip kran1;
	public AudioClip kar;
	public GameObject plashka;
	public GameObject mih;
	public bool ostanovka;
	public bool grounded;
	public bool camKan;
	public Transform groundCheck;
	public LayerMask whatIsGround;
	public float score;
	public float move;
	private Rigidbody2D rb;
	private CircleCollider2D CC;
	private ConstantForce2D cf;
	private GameObject star;
	public bool kasanie;
	public bool lose;
	private Animator anim;
	public GameObject camera1;
	public GameObject panel;
	public Sprite imgH1;
	public Sprite imgH2;
	public Sprite imgH3;
	public Sprite imgHFull;
	private SpriteRenderer ImgH;
	/// <summary>
	/// Counts down from 12 seconds once the mode starts. ColorB ends at 8, so the body stays frozen
	/// for 4 seconds, and Check_wolf ends at 0.
	/// </summary>
	private float time_ten_sec;
	private float time_aue;
	private bool scoreFlag;
	private bool A_fl;
	private bool U_fl;
	private bool E_fl;
	/// <summary>
	/// Alpha of the plashka sprite, clamped to 0..1. It rises by 0.05 per frame while ColorB holds,
	/// reaching 1 in 20 frames, and falls by 0.08 per frame afterwards.
	/// </summary>
	private float acolor;
	private bool ColorB;
	/// <summary>
	/// Only ever set true, by the "jump" trigger; from then on each Update resets mih's speed to 1
	/// and the camera's i to 0.
	/// </summary>
	private bool stopik;
	private AudioSource audioSource;
	public GameObject pleaseDown;
	public GameObject pleaseDown1;
	public GameObject Power;
	public GameObject A;
	public GameObject U;
	public GameObject E;
	public float speed;
	public float tilt;
	private Vector3 R_target;
	public Sprite imgAue0;
	public Sprite imgAue1;
	public Sprite imgAue2;
	public Sprite imgAue3;
	private SpriteRenderer ImgAue;
	public GameObject Finish;
	public bool Check_wolf;
	public bool Check_aue;
	public bool kasanie1;
	public GameObject ImgHG;
	public GameObject ImgAueG;
	public int heart;
	private int ads_count;
	public bool GoSuperSu;
	private float camX;
	public float maxSpeed = 10f;
	public bool st = true;
	private bool sound = true;
	public float jumpForce = 1000f;
	private bool facingRight = true;
	public float groundRadius = 0.2f;
	private bool deadSound = true;
	private bool jumpSound = true;
	public Vector3 TP = new Vector3(0f, 0f, -3.7f);
	private Vector3 target = new Vector3(0f, 0f, -2f);

	void Start () {
		audioSource = GetComponent<AudioSource>();
		Finish.SetActive(false);
		// Countdown in seconds for the letter banner hold once the third letter is in place;
		// AUEtxt_transform counts it down by Time.deltaTime.
		time_aue = 0.8f;
		// Start parks the letters at x 20, but each Update with no letter flag set moves them to
		// 30 units right of target.
		A.transform.position = new Vector3(20f, 0f, -2f);
		U.transform.position = new Vector3(20f, 0f, -2f);
		E.transform.position = new Vector3(20f, 0f, -2f);
		scoreFlag = false;
		Check_wolf = false;
		rb = GetComponent<Rigidbody2D>();
		cf = GetComponent<ConstantForce2D>();
		anim = GetComponent<Animator>();
		CC = GetComponent<CircleCollider2D>();
		ImgH = ImgHG.GetComponent<SpriteRenderer>();
		ImgAue = ImgAueG.GetComponent<SpriteRenderer>();
		camX = camera1.transform.position.x;
		heart = 3;
	}

	void FixedUpdate () {
		// True when any collider on the whatIsGround layers overlaps a circle of groundRadius
		// around groundCheck.
		grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround);
		if (ColorB) {
			rb.velocity = new Vector2(0f, 0f);
			anim.SetFloat("speed", Mathf.Abs(move));
		}
		// Input is read only outside a hit, a loss and ostanovka, or during the mode once the
		// freeze has ended; otherwise move keeps its last value.
		if ((!kasanie && !lose && !ostanovka) || (Check_wolf && !ColorB)) {
			move = CnInputManager.GetAxis("Horizontal");
		}
		anim.SetFloat("speed", Mathf.Abs(move));
	}

	void Update () {
		// On every multiple of 5 in the stored "ads" count, with a rewarded video ready, it shows
		// the video and writes the count plus one so it is not shown again; stored 10 shows the
		// video and becomes 11.
		ads_count = PlayerPrefs.GetInt("ads");
		if (ads_count % 5 == 0 && ads_count > 0 && Advertisement.IsReady("rewardedVideo")) {
			Advertisement.Show("rewardedVideo");
			ads_count++;
			PlayerPrefs.SetInt("ads", ads_count);
		}
		// The heart sprite for 0 is set only by the contact handlers, not here.
		if (heart == 3) {
			ImgHG.GetComponent<SpriteRenderer>().sprite = imgHFull;
		}
		if (heart == 2) {
			ImgHG.GetComponent<SpriteRenderer>().sprite = imgH1;
		}
		if (heart == 1) {
			ImgHG.GetComponent<SpriteRenderer>().sprite = imgH2;
		}
		if (lose == false) {
			anim.SetBool("dead", false);
		}
		if (stopik) {
			mih.GetComponent<mihail>().speed = 1f;
			camera1.GetComponent<CammShot>().i = 0;
		}
		// Any nonzero input restores colliders, gravity 4 and a dynamic body, and sets st, which
		// lets the fade-out below run.
		if (move != 0f) {
			GetComponent<BoxCollider2D>().enabled = true;
			GetComponent<CircleCollider2D>().enabled = true;
			rb.gravityScale = 4f;
			rb.isKinematic = false;
			st = true;
		}
		SuperSu();
		// While ColorB holds, gravity is off, input is zeroed and plashka fades in.
		if (ColorB) {
			rb.gravityScale = 0f;
			anim.SetBool("gotov", false);
			move = 0f;
			acolor += 0.05f;
			if (acolor >= 1f) {
				acolor = 1f;
			}
			plashka.GetComponent<SpriteRenderer>().color = new Color(15f, 1f, 1f, acolor);
		}
		if (!ColorB && st) {
			rb.gravityScale = 4f;
			acolor -= 0.08f;
			if (acolor <= 0f) {
				acolor = 0f;
			}
			plashka.GetComponent<SpriteRenderer>().color = new Color(15f, 1f, 1f, acolor);
		}
		if (ostanovka) {
			rb.velocity = new Vector2(0f, 0f);
		}
		if (score == 0f) {
			ImgAueG.GetComponent<SpriteRenderer>().sprite = imgAue0;
			pleaseDown.SetActive(false);
			pleaseDown1.SetActive(false);
			ImgAueG.GetComponent<Animator>().enabled = false;
		}
		if (score == 1f) {
			ImgAueG.GetComponent<SpriteRenderer>().sprite = imgAue1;
			pleaseDown.SetActive(false);
			pleaseDown1.SetActive(false);
			ImgAueG.GetComponent<Animator>().enabled = false;
		}
		if (score == 2f) {
			ImgAueG.GetComponent<SpriteRenderer>().sprite = imgAue2;
		}
		// At 3 the prompts and the animator on the letter counter are switched on; the == 0 and ==
		// 1 branches switch them off again.
		if (score >= 3f) {
			pleaseDown.SetActive(true);
			pleaseDown1.SetActive(true);
			ImgAueG.GetComponent<SpriteRenderer>().sprite = imgAue3;
			ImgAueG.GetComponent<Animator>().enabled = true;
		}
		// Cleared each frame, so only the first star touched between two Updates adds to score;
		// later stars in that span are destroyed without counting.
		scoreFlag = false;
		// Falling behind mih on x loses, as does reaching 0 hearts.
		if (transform.position.x < mih.transform.position.x) {
			lose = true;
		}
		if (heart == 0) {
			lose = true;
		}
		if (lose) {
			// deadSound makes the death sound play once per loss.
			if (deadSound) {
				audioSource.PlayOneShot(dead, 0.5f);
				deadSound = false;
			}
			anim.SetBool("dead", true);
			GetComponent<pause>().isPaused = true;
		}
		AUEtxt_transform();
		if (!A_fl && !U_fl && !E_fl) {
			A.transform.position = target + new Vector3(30f, 0f, 0f);
			U.transform.position = target + new Vector3(30f, 0f, 0f);
			E.transform.position = target + new Vector3(30f, 0f, 0f);
		}
		if (grounded) {
			// The jump force applies only on the key-down frame while grounded; the sound is
			// rearmed only by an earth collision.
			if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow) || CnInputManager.GetButtonDown("Jump")) {
				if (jumpSound) {
					audioSource.PlayOneShot(jump, 1f);
					jumpSound = false;
				}
				anim.SetBool("jump", true);
				rb.AddForce(new Vector2(0f, jumpForce));
			}
		}
		// Needs exactly 3. AUEtxt_transform ran earlier this frame with the same test while score
		// was still 3, so A_fl is already set; moving this block above that call would leave the
		// letters unstarted. Copying the current alpha makes the fade start from where it is, and
		// ostanovka is later cleared by AUEtxt_transform.
		if (score == 3f) {
			if (Input.GetKeyDown(KeyCode.E) || GoSuperSu) {
				time_ten_sec = 12f;
				acolor = plashka.GetComponent<SpriteRenderer>().color.a;
				ColorB = true;
				score = 0f;
				anim.SetBool("wolf", true);
				Check_wolf = true;
				Check_aue = true;
				ostanovka = true;
			}
		}
		if (Check_wolf) {
			time_ten_sec -= Time.deltaTime;
			// Check_aue, set above, is cleared here in the same Update.
			Check_aue = false;
			if (time_ten_sec <= 8f) {
				ColorB = false;
				anim.SetBool("gotov", true);
			}
			if (time_ten_sec <= 0f) {
				anim.SetBool("wolf", false);
				Check_wolf = false;
			}
		}
		// Checks run in order and later ones win. X follows the player, clamped to at least 5.1257
		// and, on scene 1, to at most 318. Y is 1.5, or player y minus 6.5 above y 8, or player y
		// plus 5.409 below -7 on scene 1, or -17.8 while camKan. The y branches reuse the player's
		// unclamped x; a player at (2, 10) puts the camera at (2, 3.5).
		if (camera1.GetComponent<CammShot>().i == 0) {
			camera1.transform.position = new Vector3(transform.position.x, 1.5f, -10f);
			if (camera1.transform.position.x < 5.1257f) {
				camera1.transform.position = new Vector3(5.1257f, 1.5f, -10f);
			}
			if (camera1.transform.position.x > 318f && num_scene == 1) {
				camera1.transform.position = new Vector3(318f, 1.5f, -10f);
			}
			if (transform.position.y > 8f) {
				camera1.transform.position = new Vector3(transform.position.x, transform.position.y - 6.5f, -10f);
			}
			if (transform.position.y < -7f && num_scene == 1) {
				camera1.transform.position = new Vector3(transform.position.x, transform.position.y + 5.409f, -10f);
			}
			if (camKan) {
				camera1.transform.position = new Vector3(transform.position.x, -17.8f, -10f);
			}
		}
		// Velocity is move times maxSpeed, so full input gives 10 with the default. This is
		// skipped during a hit so knockback forces can act, except in the mode.
		if (!kasanie || Check_wolf) {
			rb.velocity = new Vector2(move * maxSpeed, rb.velocity.y);
		}
		if (lose && !kasanie) {
			rb.velocity = new Vector2(0f, 0f);
		}
		if (move > 0f && !facingRight) {
			Flip();
		} else if (move < 0f && facingRight) {
			Flip();
		}
		if (Input.GetKey(KeyCode.R) && lose) {
			Application.LoadLevel(Application.loadedLevel);
		}
		if (lose) {
			panel.SetActive(true);
		}
		// Scene 4 overrides run after the follow block, so they take precedence.
		if (num_scene == 4) {
			if (transform.position.y <= -6f) {
				camera1.transform.position = new Vector3(transform.position.x, 0f, -10f);
			}
		}
		if (num_scene == 4) {
			if (transform.position.x > 573f) {
				camera1.transform.position = new Vector3(573f, 1.5f, -10f);
			}
		}
		// With i at 1 the camera tracks only the player's x and keeps its own y.
		if (camera1.GetComponent<CammShot>().i == 1) {
			Debug.Log("FAAAAAVNOOOOOOOOOO");
			camera1.transform.position = new Vector3(transform.position.x, camera1.transform.position.y, -10f);
		}
	}

	/// <summary>
	/// Negating the x scale mirrors the sprite and any children.
	/// </summary>
	void Flip () {
		facingRight = !facingRight;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1f;
		transform.localScale = theScale;
	}

	/// <summary>
	/// Contacts are matched by object name, except for dver and earth, which use tags.
	/// </summary>
	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.name == "dieCollider" || col.gameObject.name == "saw") {
			Application.LoadLevel(Application.loadedLevel);
		}
		if (col.gameObject.name == "finish") {
			Finish.SetActive(true);
		}
		if (col.gameObject.name == "jump") {
			rb.AddForce(new Vector2(0f, 150000f));
			audioSource.PlayOneShot(kran, 1f);
			stopik = true;
		}
		if (col.gameObject.name == "jump1") {
			rb.velocity = new Vector2(0f, 0f);
			audioSource.PlayOneShot(kran1, 1f);
			rb.AddForce(new Vector2(0f, 170000f));
		}
		if (col.gameObject.name == "jump1") {
			rb.velocity = new Vector2(0f, 0f);
			audioSource.PlayOneShot(kran1, 1f);
			rb.AddForce(new Vector2(0f, 10000f));
		}
		if (col.gameObject.name == "Lol") {
			TP = new Vector3(transform.position.x, transform.position.y + 4f, -3.7f);
		}
		// The star is destroyed even when it does not count; incrementing only at 2 or below caps
		// score at 3.
		if (col.gameObject.name == "star") {
			Destroy(col.gameObject);
			audioSource.PlayOneShot(shot, 1f);
			if (!scoreFlag && score <= 2f) {
				score++;
			}
			scoreFlag = true;
		}
		// Opens the door and moves the player to the door's stored position vector.
		if (col.gameObject.tag == "dver") {
			col.gameObject.GetComponent<dver>().open = true;
			transform.position = col.gameObject.GetComponent<dver>().x;
		}
		if (col.gameObject.name == "dead") {
			lose = true;
		}
		if (col.gameObject.name == "Bird_Flight") {
			audioSource.PlayOneShot(kar, 0.5f);
			// kasanie1 limits bird hits to one heart until an earth contact clears it.
			if (!kasanie1) {
				heart--;
				if (heart > 0) {
					audioSource.PlayOneShot(bol2, 1f);
				}
				kasanie1 = true;
				anim.SetBool("bol", true);
				if (heart == 2) {
					ImgHG.GetComponent<SpriteRenderer>().sprite = imgH1;
				}
				if (heart == 1) {
					ImgHG.GetComponent<SpriteRenderer>().sprite = imgH2;
				}
				if (heart == 0) {
					audioSource.PlayOneShot(dead, 1f);
					ImgHG.GetComponent<SpriteRenderer>().sprite = imgH3;
				}
			}
		}
		if (col.gameObject.name == "spric") {
			if (!camKan) {
				camKan = true;
			} else {
				camKan = false;
			}
			Destroy(col.gameObject);
		}
		// Landing on earth ends the hit state and removes any knockback force held in the
		// ConstantForce2D.
		if (col.gameObject.tag == "earth") {
			anim.SetBool("bol", false);
			cf.relativeForce = new Vector2(0f, 0f);
			kasanie = false;
			kasanie1 = false;
			anim.SetBool("jump", false);
		}
		// Allowed only when no object named "star" remains; a failed Find yields null, which tests
		// as false.
		if (col.gameObject.name == "endLevel" && !GameObject.Find("star")) {
			Application.LoadLevel("scene2");
		}
	}

	/// <summary>
	/// The vertical offset from the enemy decides the outcome. At 2.6 or more it is a stomp; below
	/// that it hurts. Player y 5 against enemy y 2 gives 3, a stomp, while player y 4 gives 2, a
	/// hit.
	/// </summary>
	void OnCollisionEnter2D (Collision2D col) {
		if (col.gameObject.name == "enemy" && !kasanie) {
			if (!Check_wolf) {
				kasanie = true;
			}
			// Bounces the player when touching while not rising.
			if (rb.velocity.y <= 0f && !Check_wolf) {
				rb.AddForce(new Vector2(0f, jumpForce));
			}
			if (transform.position.y - col.transform.position.y < 2.6 && !Check_wolf && !col.gameObject.GetComponent<enemy>().damage) {
				heart--;
				if (heart > 0) {
					audioSource.PlayOneShot(bol2, 1f);
				}
				if (heart == 2) {
					ImgHG.GetComponent<SpriteRenderer>().sprite = imgH1;
				}
				if (heart == 1) {
					ImgHG.GetComponent<SpriteRenderer>().sprite = imgH2;
				}
				if (heart == 0) {
					ImgHG.GetComponent<SpriteRenderer>().sprite = imgH3;
					audioSource.PlayOneShot(dead, 1f);
				}
				anim.SetBool("bol", true);
				// Knockback pushes away from the enemy's side. enemyRun and enemyJump instead set
				// a constant force of 15, which lasts until an earth contact zeroes it.
				if (transform.position.x < col.transform.position.x) {
					rb.AddForce(new Vector2(-50000f, 0f));
				}
				if (transform.position.x > col.transform.position.x) {
					rb.AddForce(new Vector2(50000f, 0f));
				}
			}
			// A stomp squashes the enemy's scale and collider. In the mode the enemy is set to
			// mass 1 and flung by (3000, 3000).
			if (transform.position.y - col.transform.position.y >= 2.6 || Check_wolf) {
				if (!Check_wolf) {
					col.gameObject.transform.localScale = new Vector3(3f, 0.4f, 1f);
				}
				audioSource.PlayOneShot(udar, 0.5f);
				if (Check_wolf) {
					audioSource.PlayOneShot(ryk, 0.5f);
					audioSource.PlayOneShot(polet, 0.3f);
					col.gameObject.GetComponent<Rigidbody2D>().mass = 1f;
					col.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(3000f, 3000f));
				}
				col.gameObject.GetComponent<enemy>().dead = false;
				col.gameObject.GetComponent<BoxCollider2D>().size = new Vector2(1f, 0.2f);
			}
		}
		if (col.gameObject.name == "enemyRun" && !kasanie) {
			if (!Check_wolf) {
				kasanie = true;
			}
			if (rb.velocity.y <= 0f && !Check_wolf) {
				rb.AddForce(new Vector2(0f, jumpForce));
			}
			if (transform.position.y - col.transform.position.y < 2.6 && !Check_wolf && !col.gameObject.GetComponent<enemyRun>().damage) {
				heart--;
				if (heart > 0) {
					audioSource.PlayOneShot(bol2, 1f);
				}
				if (heart == 2) {
					ImgHG.GetComponent<SpriteRenderer>().sprite = imgH1;
				}
				if (heart == 1) {
					ImgHG.GetComponent<SpriteRenderer>().sprite = imgH2;
				}
				if (heart == 0) {
					audioSource.PlayOneShot(dead, 1f);
					ImgHG.GetComponent<SpriteRenderer>().sprite = imgH3;
				}
				anim.SetBool("bol", true);
				if (transform.position.x < col.transform.position.x) {
					cf.relativeForce = new Vector2(-15f, 0f);
				}
				if (transform.position.x > col.transform.position.x) {
					cf.relativeForce = new Vector2(15f, 0f);
				}
			}
			if (transform.position.y - col.transform.position.y >= 2.6 || Check_wolf) {
				if (!Check_wolf) {
					col.gameObject.transform.localScale = new Vector3(3f, 0.4f, 1f);
				}
				audioSource.PlayOneShot(udar, 0.5f);
				if (Check_wolf) {
					audioSource.PlayOneShot(ryk, 0.5f);
					audioSource.PlayOneShot(polet, 0.3f);
					col.gameObject.GetComponent<Rigidbody2D>().mass = 1f;
					col.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(3000f, 3000f));
				}
				col.gameObject.GetComponent<enemyRun>().dead = false;
				col.gameObject.GetComponent<BoxCollider2D>().size = new Vector2(1f, 0.2f);
			}
		}
		// Sets hearts to 0, which the next Update turns into a loss.
		if (col.gameObject.name == "михалыч_0") {
			heart = 0;
		}
		// Unlike the other enemy kinds, this one is not checked for a damage flag and gives no
		// bounce. A stomp outside the mode destroys it.
		if (col.gameObject.name == "enemyJump" && !kasanie) {
			if (!Check_wolf) {
				kasanie = true;
			}
			if (transform.position.y - col.transform.position.y < 2.6 && !Check_wolf) {
				heart--;
				if (heart > 0) {
					audioSource.PlayOneShot(bol2, 1f);
				}
				if (heart == 2) {
					ImgHG.GetComponent<SpriteRenderer>().sprite = imgH1;
				}
				if (heart == 1) {
					ImgHG.GetComponent<SpriteRenderer>().sprite = imgH2;
				}
				if (heart == 0) {
					ImgHG.GetComponent<SpriteRenderer>().sprite = imgH3;
					audioSource.PlayOneShot(dead, 1f);
				}
				anim.SetBool("bol", true);
				if (transform.position.x < col.transform.position.x) {
					cf.relativeForce = new Vector2(-15f, 0f);
				}
				if (transform.position.x > col.transform.position.x) {
					cf.relativeForce = new Vector2(15f, 0f);
				}
			}
			if (transform.position.y - col.transform.position.y >= 2.6 || Check_wolf) {
				if (Check_wolf) {
					audioSource.PlayOneShot(ryk, 0.5f);
					audioSource.PlayOneShot(polet, 0.3f);
					col.gameObject.GetComponent<Rigidbody2D>().mass = 1f;
					col.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(3000f, 3000f));
				} else {
					Destroy(col.gameObject);
					audioSource.PlayOneShot(udar, 0.5f);
				}
			}
		}
		if (col.gameObject.tag == "earth") {
			anim.SetBool("bol", false);
			cf.relativeForce = new Vector2(0f, 0f);
			kasanie = false;
			kasanie1 = false;
			anim.SetBool("jump", false);
			// Only this collision path rearms the jump sound; the trigger path does not.
			jumpSound = true;
		}
	}

	/// <summary>
	/// Chains the letters: A moves to target, U moves to target plus 5 once A's x equals the
	/// player's, and E moves to target plus 10 once U is there. After E has held for time_aue,
	/// ostanovka clears and they return in turn to R_target, 20 units left. MoveTowards steps at
	/// most speed per call and lands exactly on the goal, which is what the equality tests rely on.
	/// </summary>
	void AUEtxt_transform () {
		if (score == 3f) {
			if (Input.GetKeyDown(KeyCode.E) || GoSuperSu) {
				A_fl = true;
			}
		}
		if (A_fl) {
			A.transform.position = Vector3.MoveTowards(A.transform.position, target, speed);
			U_fl = true;
		}
		if (U_fl) {
			if (A.transform.position.x == transform.position.x) {
				U.transform.position = Vector3.MoveTowards(U.transform.position, target + new Vector3(5f, 0f, 0f), speed);
				E_fl = true;
			}
		}
		if (E_fl) {
			if (U.transform.position.x == transform.position.x + 5f) {
				E.transform.position = Vector3.MoveTowards(E.transform.position, target + new Vector3(10f, 0f, 0f), speed);
			}
		}
		// Recomputed each call, so it is true only while E sits exactly at plus 10.
		E_fl = E.transform.position.x == transform.position.x + 10f;
		if (E_fl) {
			time_aue -= Time.deltaTime;
		}
		if (E_fl) {
			if (E.transform.position.x == transform.position.x + 10f && time_aue <= 0f) {
				ostanovka = false;
				A_fl = false;
				A.transform.position = Vector3.MoveTowards(A.transform.position, R_target, speed);
			}
		}
		if (!A_fl) {
			if (A.transform.position.x == R_target.x) {
				U_fl = false;
				U.transform.position = Vector3.MoveTowards(U.transform.position, R_target, speed);
			}
		}
		if (!U_fl) {
			if (U.transform.position.x == R_target.x) {
				E_fl = false;
				E.transform.position = Vector3.MoveTowards(E.transform.position, R_target, speed);
				time_aue = 0.8f;
			}
		}
		// Targets are computed from this frame's position and used next frame; below y -10 the row
		// moves to y -19.
		if (transform.position.y <= -10f) {
			target = new Vector3(transform.position.x, -19f, -2f);
			R_target = new Vector3(transform.position.x - 20f, -19f, -2f);
		} else {
			target = new Vector3(transform.position.x, 0f, -2f);
			R_target = new Vector3(transform.position.x - 20f, 0f, -2f);
		}
	}

	/// <summary>
	/// Shows Power at score 3 and rearms the DaDa sound on each such frame. A downward vertical
	/// axis sets GoSuperSu and plays DaDa once; zero clears it, and any upward value leaves it as
	/// it was. Update and AUEtxt_transform read GoSuperSu later in the same frame.
	/// </summary>
	void SuperSu () {
		if (score == 3f) {
			Power.SetActive(true);
			sound = true;
		} else {
			Power.SetActive(false);
		}
		if (CnInputManager.GetAxis("Vertical") < 0f) {
			GoSuperSu = true;
			if (sound) {
				audioSource.PlayOneShot(DaDa, 1f);
				sound = false;
			}
		}
		if (CnInputManager.GetAxis("Vertical") == 0f) {
			GoSuperSu = false;
		}
	}
}
