/*
 * Each physics step moves the CharacterController relative to the camera's yaw with walking or
 * running speed, jumping and gravity, plays footsteps and drives the weaponRoot Animator's
 * grounded, speed and jump parameters. running is read by genericShooter, which in turn writes
 * canrun. Damage lowers hitpoints, and the object is destroyed once they reach zero.
 */
using UnityEngine;

public class playercontroller : MonoBehaviour {
	public Transform mycamera;
	public float jumpHeight = 2.0f;
	public float jumpinterval = 1.5f;
	private Transform reference;
	private float stepinterval;
	public AudioClip[] footSounds;
	private float moveAmount;
	private Vector3 right;
	public Transform weaponRoot;
	private float movespeed, nextjump = 1.2f;
	public bool running;
	public AudioSource myAudioSource;
	public float hitpoints = 100f;
	private float nextstep = 1.0f;
	public float gravity = 20f;
	public float rotatespeed = 4f;
	public float speed = 4f;
	public float runspeed = 8f;
	public float dampTime = 2f;
	public float smoothSpeed = 2f;
	Vector3 forward = Vector3.forward;
	private Vector3 moveDirection = Vector3.zero;
	public bool canrun = true;
	public bool isenabled = true;

	void Awake() {
		// A spare object that holds only the camera's yaw, so forward stays level when the camera
		// pitches; OnDestroy removes it.
		reference = new GameObject().transform;
	}

	void Start() {

	}

	void FixedUpdate() {
		reference.eulerAngles = new Vector3(0, mycamera.eulerAngles.y, 0);
		forward = reference.forward;
		// Forward turned 90 degrees about Y: forward (0,0,1) gives right (1,0,0).
		right = new Vector3(forward.z, 0, -forward.x);
		float h = Input.GetAxisRaw("Horizontal");
		float v = Input.GetAxisRaw("Vertical");
		Animator ac = weaponRoot.GetComponent<Animator>();
		Vector3 move = h * right + v * forward;
		CharacterController cc = GetComponent<CharacterController>();

		if (hitpoints <= 0) {
			Destroy(gameObject);
		}

		if (isenabled) {
			cc.enabled = true;//needed if mano-a-mano
			Vector3 speedget = cc.velocity;
			Vector3 speedxz = new Vector3(speedget.x, 0, speedget.z);
			float current = speedxz.magnitude;
			ac.SetBool("grounded", cc.isGrounded);
			// The step gap shrinks with speed: 4 m/s gives 0.75 s and 8 m/s gives 0.375 s; it is
			// only used when speed is at least 0.5.
			stepinterval = 3 / current;
			ac.SetFloat("speed", current, dampTime, Time.deltaTime);
			Vector3 tempMoveDirection = move;
			if (cc.isGrounded && current >= 0.5f && !myAudioSource.isPlaying && Time.time > nextstep) {
				nextstep = Time.time + stepinterval;
				myAudioSource.clip = footSounds[Random.Range(0, footSounds.Length)];
				myAudioSource.pitch = 0.98f + 0.1f * Random.value;
				myAudioSource.Play();
			}

			if (cc.isGrounded) {
				if (Input.GetButton("Jump") && Time.time > nextjump) {
					nextjump = Time.time + jumpinterval;
					moveDirection.y = jumpHeight;
					ac.SetBool("jump", true);
				}
				else {
					// On the ground the fall speed drops back to one step of gravity, which keeps
					// the controller pressed to the ground.
					moveDirection.y = -gravity * Time.deltaTime;
					ac.SetBool("jump", false);
				}
			}
			else {
				// While airborne, fall speed grows each step and nextjump keeps moving ahead, so a
				// jump is allowed only jumpinterval after landing.
				moveDirection.y -= gravity * Time.deltaTime;
				nextjump = Time.time + jumpinterval;
			}
			if (Input.GetButton("Fire2") && canrun) {
				tempMoveDirection *= runspeed;
				running = true;
			}
			else {
				tempMoveDirection *= speed;
				running = false;
			}

			// Horizontal velocity is replaced each step, while the vertical part carries over for
			// jumps and falling.
			moveDirection.z = tempMoveDirection.z;
			moveDirection.x = tempMoveDirection.x;

			if (cc.enabled) {
				cc.Move(moveDirection * Time.deltaTime);
			}
		}
		else {
			cc.enabled = false;
		}
	}

	void OnDestroy() {
		Destroy(reference.gameObject);
	}

	void Damage(float damage) {
		hitpoints -= damage;
	}
}
