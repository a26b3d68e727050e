/*
 * Each frame Update eases the main and weapon cameras' field of view toward targets. It reads
 * playercontroller.running to block firing, writes canrun so aiming stops sprinting, and slides
 * the weapon toward its aim, normal or retract position. Firing and reloading both wait until no
 * Animation clip is playing, so clip lengths set the fire rate and the reload timing. The
 * setreload coroutine owns isreloading and canaim for the rest of the reload clip. frame and
 * audioTime, sampled every Update, let reload() resume a partly played reload, and doNormal reruns
 * onstart to ready the weapon again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives one weapon each frame: aim zoom, firing, reloading and ammo counts. It copies its
/// ballistic settings to the raycastfire on rayfirer whenever onstart runs, and its current spread
/// with each shot.
/// </summary>
public class genericShooter : MonoBehaviour {
	//properties saved from when you load a model for a weapon;
	//INCLUDES ALL BASE COMPONENTS AS PART OF THE PROPERTY
	public Vector3 normalposition;
	public Vector3 aimposition;
	public float speed;
	public Transform player;
	public Transform weaponRoot;
	public bool twohanded;
	public AudioSource myAudioSource;
	public AudioSource fireAudioSource;

	public AudioClip emptySound;
	public AudioClip fireSound;
	public AudioClip readySound;
	public AudioClip reloadSound;

	public LayerMask mask;
	public AnimationClip fireAnim;
	public AnimationClip reloadAnim;
	public AnimationClip readyAnim;

	public GameObject shell;
	public Transform shellPos;
	public float shellejectdelay;
	public Transform muzzle;
	public Transform clipShell;
	public Vector3 retractPos;
	public Camera weaponcamera;
	private float nextField;
	private float weaponnextfield;
	private bool retract;
	private bool isreloading;

	public Transform rayfirer;
	/// <summary>
	/// Reload clip progress (0..1) and reload sound time, sampled every Update so reload() can
	/// restart both from that point.
	/// </summary>
	private float frame;
	private float audioTime;


	//different variables for each model for each model

	public float aimFOV = 45f;
	public float normalFOV = 65f;
	public float weaponnormalFOV = 32f;
	public float weaponaimFOV = 20f;

	public int ammoToReload = 20;
	public int projectilecount = 1;
	public float inaccuracy = 0.02f;
	public float spreadNormal = 0.08f;
	public float spreadAim = 0.02f;
	public float force = 500f;
	public float damage = 50f;
	public float range = 100f;
	public float smoothdamping = 2f;
	public float fireAnimSpeed = 1.1f;
	public int ammo = 200;
	public int currentammo = 20;

	private bool canaim = true;
	private bool canfire = true;
	private bool canreload = true;

	// Use this for initialization
	void Start() {
		GetComponent<Animation>().Stop();
		onstart();
	}

	// Update is called once per frame
	void Update() {
		audioTime = myAudioSource.time;
		frame = GetComponent<Animation>()[reloadAnim.name].normalizedTime;

		//movement
		float move = speed * Time.deltaTime;
		// Lerp by deltaTime*2 closes a fraction of the remaining gap each frame: at 60 fps, 65
		// toward 45 moves to about 64.3.
		float fieldsmoothed = Mathf.Lerp(Camera.main.fieldOfView, nextField, Time.deltaTime * 2);
		float weaponfieldsmoothed = Mathf.Lerp(weaponcamera.fieldOfView, weaponnextfield, Time.deltaTime * 2);
		Camera.main.fieldOfView = fieldsmoothed;
		weaponcamera.fieldOfView = weaponfieldsmoothed;
		playercontroller pc = player.GetComponent<playercontroller>();
		bool run = pc.running;
		if (run) {
			canfire = false;
		}
		else canfire = true;
		// While retracted, the weapon slides toward retractPos at 5 units per second and cannot
		// fire or aim.
		if (retract) {
			canfire = false;
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, retractPos, 5f * Time.deltaTime);
			weaponnextfield = weaponnormalFOV;
			nextField = normalFOV;
		}
		weaponSway wws = GetComponent<weaponSway>();
		// Aiming needs Fire3 held, canaim (cleared by setreload during a reload) and no retract;
		// clearing pc.canrun stops sprinting, so running stays false and firing stays possible.
		if (Input.GetButton("Fire3") && canaim && !retract) {
			inaccuracy = spreadAim;
			wws.doaim = true;
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, aimposition, move);
			weaponnextfield = weaponaimFOV;
			nextField = aimFOV;
			pc.canrun = false;
		}
		else {
			inaccuracy = spreadNormal;
			wws.doaim = false;
			if (!retract) transform.localPosition = Vector3.MoveTowards(transform.localPosition, normalposition, move);
			weaponnextfield = weaponnormalFOV;
			nextField = normalFOV;
			pc.canrun = true;
		}

		// With an empty magazine and no reserve, firing and reloading are blocked and Fire1 only
		// clicks, while frames without that press set canreload back to true; with reserve left,
		// reload() is retried every frame.
		if (currentammo == 0 || currentammo <= 0) {
			if (ammo <= 0) {
				//no ammo overall, no reloading or shooting.
				canfire = false;
				canreload = false;
				if (Input.GetButtonDown("Fire1")) {
					myAudioSource.PlayOneShot(emptySound);
				}
				else {
					canreload = true;
				}
			}
			else {
				reload();
			}
		}
		if (Input.GetButton("Fire1") && canfire && !isreloading) {
			fire();
		}
	}

	/// <summary>
	/// Copies the ballistic settings to raycastfire, then either resumes an interrupted reload or
	/// plays the ready sound and clip, which delays the first shot because fire() waits for clips
	/// to end.
	/// </summary>
	void onstart() {
		myAudioSource.Stop();
		fireAudioSource.Stop();
		retract = false;
		Animator bc = weaponRoot.GetComponent<Animator>();
		bc.SetBool("twohanded", twohanded);
		raycastfire raf = rayfirer.GetComponent<raycastfire>();
		raf.inaccuracy = inaccuracy;
		raf.damage = damage;
		raf.range = range;
		raf.force = force;
		raf.projectilecount = projectilecount;
		GetComponent<Animation>().Stop();
		if (isreloading) {
			reload();
		}
		else {
			clipShell.gameObject.SetActive(true);
			myAudioSource.time = 0;
			myAudioSource.clip = readySound;
			myAudioSource.loop = false;
			myAudioSource.volume = 1f;
			myAudioSource.Play();
			GetComponent<Animation>().Play(readyAnim.name);
			canfire = true;
		}
	}

	void fire() {
		// Fires only when no clip is playing, so the fire clip sets the rate: a 0.22 s clip at
		// fireAnimSpeed 1.1 plays in 0.2 s, at most five shots per second.
		if (!GetComponent<Animation>().isPlaying) {
			ParticleSystem[] particles = muzzle.GetComponentsInChildren<ParticleSystem>();
			foreach (ParticleSystem p in particles) {
				p.Emit(1);
			}
			raycastfire rf = rayfirer.GetComponent<raycastfire>();
			rf.inaccuracy = inaccuracy;
			rf.SendMessage("fire", SendMessageOptions.DontRequireReceiver);
			fireAudioSource.clip = fireSound;
			fireAudioSource.pitch = 0.98f + 0.1f * Random.value;
			fireAudioSource.Play();
			GetComponent<Animation>()[fireAnim.name].speed = fireAnimSpeed;
			GetComponent<Animation>().Play(fireAnim.name);
			currentammo -= 1;
			StartCoroutine(ejectshell(shellejectdelay));
			// The fire clip has just started, so this call fails reload()'s isPlaying guard;
			// Update's empty-magazine check retries each frame and the reload starts once the fire
			// clip ends.
			if (currentammo <= 0) {
				reload();
			}
		}
	}

	void reload() {
		if (!GetComponent<Animation>().isPlaying && canreload) {
			//don't overload please!
			float f = GetComponent<Animation>()[reloadAnim.name].length * frame;
			StartCoroutine(setreload(GetComponent<Animation>()[reloadAnim.name].length - f));
			StartCoroutine(deactivateShell((GetComponent<Animation>()[reloadAnim.name].length * 0.5f) - f));
			myAudioSource.clip = reloadSound;
			myAudioSource.loop = false;
			myAudioSource.volume = 1f;
			myAudioSource.time = audioTime;
			myAudioSource.Play();
			GetComponent<Animation>()[reloadAnim.name].time = f;
			GetComponent<Animation>().Play(reloadAnim.name);

			// Clamp with min equal to the value only lowers it to ammo: 20 with 12 in reserve
			// becomes 12, leaving ammo 0 and adding 12 rounds; the lowered value stays in
			// ammoToReload for later reloads.
			ammoToReload = Mathf.Clamp(ammoToReload, ammoToReload, ammo);
			ammo -= ammoToReload;
			currentammo += ammoToReload;
		}
	}

	void doRetract() {
		retract = true;
	}

	void doNormal() {
		retract = false;
		onstart();
	}

	/// <summary>
	/// After the delay, spawns a shell at shellPos and pushes and spins it with fixed relative
	/// force and torque; the prefab needs a Rigidbody.
	/// </summary>
	IEnumerator ejectshell(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		GameObject shellInstance = Instantiate(this.shell, shellPos.transform.position, shellPos.transform.rotation) as GameObject;
		shellInstance.GetComponent<Rigidbody>().AddRelativeForce(20, 80, 0);
		shellInstance.GetComponent<Rigidbody>().AddRelativeTorque(35, 45, 0);
	}

	IEnumerator deactivateShell(float waitTime) {
		clipShell.gameObject.SetActive(false);
		yield return new WaitForSeconds(waitTime);
		clipShell.gameObject.SetActive(true);
	}

	IEnumerator setreload(float waitTime) {
		isreloading = true;
		canaim = false;
		yield return new WaitForSeconds(waitTime);
		isreloading = false;
		canaim = true;
	}
}
