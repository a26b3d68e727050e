/*
 * Runs the sniper player's scene. Start caches the bullet spawn point, sprites, audio and Canvas.
 * It also schedules a game-over timer whose delay depends on the saved "Level" value, and picks
 * the scoped field of view. UI buttons call Pause, Resume, Sound, Restart and MainMenu, which
 * change Time.timeScale, AudioListener and numbered Canvas children; the "Sound" preference
 * decides audio state, with 0 for on and 1 for muted. Firing raises the static FireMoment event,
 * then plays a shot sound and spawns a bullet. SwitchControlMoment, subscribed to FPS1.AimEvent
 * while enabled, flips between a 60-degree view and a zoomed scope view.
 */
using UnityEngine;
using UnityEngine.UI;
public class SniperControl : MonoBehaviour
{
	
	public delegate void Fire();
	/// <summary>
	/// Raised at the start of each FireMomentDown call, so subscribers run before the shot sound
	/// plays and the bullet is spawned.
	/// </summary>
	public static event Fire FireMoment;
	
	public AudioClip fireSound;
	public AudioClip reloadingSound;
	public AudioClip startSound;
	public AudioClip clickSound;
	public Transform level;
	public Transform bullets;
	
	public Text totallEnemiesText;
	public Text killedEnemiesText;
	private GameObject bulletInsPosition;
	private AudioSource aud;
	private GameObject can;
	private Camera cam;
	public GameObject fPS1;
	public GameObject fPS2;
	public GameObject fPS3;

	public int totallEnemies;
	
	private Sprite regularMode;
	private Sprite aimMode;
	private Animator sniperAnim;
	private Sprite sou;
	private Sprite mut;
	private int fireCounter = 0;
	/// <summary>
	/// Field of view used while scoped, set in Start from the level. Levels outside 1–15 match no
	/// branch, so it keeps its default of 0.
	/// </summary>
	private int zoomIn;
	/// <summary>
	/// True while the scope view is active. It starts false, so the first AimEvent enters the scope
	/// view.
	/// </summary>
	private bool switchModeFlag;
	// Use this for initialization

	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps the static event from calling a
		// disabled or destroyed controller.
		FPS1.AimEvent += SwitchControlMoment;
	}
	
	void OnDisable()
	{
		FPS1.AimEvent -= SwitchControlMoment;
	}

	void Start()
	{
		// The bullet spawn point depends on hierarchy order: it is the first child of this
		// object's first child.
		bulletInsPosition = this.transform.GetChild (0).transform.GetChild (0).gameObject;
		// Sound-button sprites: sou is shown while audio is on, mut while it is muted.
		sou = (Sprite)Resources.Load ("01-08", typeof(Sprite));
		mut = (Sprite)Resources.Load ("01-02", typeof(Sprite));
		aud = GetComponent<AudioSource> ();
		clickSound=Resources.Load("Button Click")as AudioClip;
		can = GameObject.Find ("Canvas");
		cam = GetComponent <Camera>();
		level = GameObject.Find ("Levels").transform;

		regularMode = Resources.Load<Sprite> ("Regular");
		aimMode = Resources.Load<Sprite> ("Aim");
		// The Animator sits on the parent; SwitchControl sets its "Aiming" bool.
		sniperAnim = this.transform.parent.GetComponent<Animator> ();
		// Levels 1 and 2 get 80 seconds and swap Canvas child 1 for intro child 3 or 5;
		// InactiveCamera undoes this after 6 seconds. For example, Level 4 gets a 40-second timer
		// and zoomIn 10.
		if (PlayerPrefs.GetInt ("Level") == 1) {
			
			Invoke ("LoadGameOver", 80);
			can.transform.GetChild(1).gameObject.SetActive(false);
			can.transform.GetChild(3).gameObject.SetActive(true);
			Invoke ("InactiveCamera", 6);
		} else if (PlayerPrefs.GetInt ("Level") == 2) {
			Invoke ("LoadGameOver", 80);
			can.transform.GetChild(1).gameObject.SetActive(false);
			can.transform.GetChild(5).gameObject.SetActive(true);
			Invoke ("InactiveCamera", 6);
			print("Aim Prisoners to view the threat level, Shoot down the Prisoner having threat");
		}
		else if(PlayerPrefs.GetInt("Level")>=3 && PlayerPrefs.GetInt("Level")<=6)
		{
			Invoke("LoadGameOver",40);
		}
		else {
			Invoke ("LoadGameOver", 100);
		
		}

		// A smaller zoomIn gives a narrower view and so a stronger zoom: 7, then 10, then 20.
		if (PlayerPrefs.GetInt ("Level") >= 1 && PlayerPrefs.GetInt ("Level") <= 3) {
			zoomIn = 7;
		} else if (PlayerPrefs.GetInt ("Level") >= 4 && PlayerPrefs.GetInt ("Level") <=6) {
			zoomIn = 10;
		} else if (PlayerPrefs.GetInt ("Level") >= 7 && PlayerPrefs.GetInt ("Level") <=12) {
			zoomIn = 20;
		} else if (PlayerPrefs.GetInt ("Level") >= 13 && PlayerPrefs.GetInt ("Level") <=15) {
			zoomIn = 20;
		}
	}

	public void Pause()
	{
		Click ();
		AdMediator.showInterstitial();
		// Invoke uses scaled time, so a timeScale of 0 also freezes the pending LoadGameOver
		// countdown.
		Time.timeScale = 0f;
		AudioListener.pause = true;
		AudioListener.volume = 0f;
		can.transform.GetChild (6).gameObject.SetActive (true);
		can.transform.GetChild (13).gameObject.SetActive (true);
		PlayerPrefs.SetString("Pause","ac");
		// Each pause flips ACU between 0 and 1; any other stored value is left unchanged.
		if(PlayerPrefs.GetInt("ACU")==0)
		{
			PlayerPrefs.SetInt("ACU",1);
		}else if(PlayerPrefs.GetInt("ACU")==1)
		{
			PlayerPrefs.SetInt("ACU",0);
		}
		if(PlayerPrefs.GetInt("Sound")==0)
		{
			can.transform.GetChild(13).transform.GetChild(3).gameObject.GetComponent<Image>().overrideSprite=sou;
		} else if(PlayerPrefs.GetInt("Sound")==1)
		{
			can.transform.GetChild(13).transform.GetChild(3).gameObject.GetComponent<Image>().overrideSprite=mut;
		}
		can.transform.GetChild (14).gameObject.SetActive (false);
	}
	/// <summary>
	/// Toggles audio: 0 mutes and stores 1, 1 unmutes and stores 0. Any other value does nothing.
	/// </summary>
	public void Sound()
	{
		if(PlayerPrefs.GetInt("Sound")==0)
		{
			AudioListener.pause = true;
			AudioListener.volume = 0f;
			can.transform.GetChild(13).transform.GetChild(3).gameObject.GetComponent<Image>().overrideSprite=mut;
			PlayerPrefs.SetInt("Sound",1);
		}
		else if(PlayerPrefs.GetInt("Sound")==1)
		{
			AudioListener.pause=false;
			AudioListener.volume=1f;
			can.transform.GetChild(13).transform.GetChild(3).gameObject.GetComponent<Image>().overrideSprite=sou;
			PlayerPrefs.SetInt("Sound",0);
		}
	}
	public void Resume()
	{
		Click ();
		Time.timeScale = 1f;
		can.transform.GetChild (6).gameObject.SetActive (false);
		can.transform.GetChild (13).gameObject.SetActive (false);
		// Pause always mutes audio, so Resume restores it from the saved preference.
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			AudioListener.pause = false;
			AudioListener.volume = 1f;
		} else {
			AudioListener.pause = true;
			AudioListener.volume = 0f;
		
		}
		can.transform.GetChild (14).gameObject.SetActive (true);
	}
	
	public  void Restart()
	{
		Click ();
		Time.timeScale = 1f;
		// Static fields outlive scene loads, so cullprit is reset before leaving.
		Controler.cullprit = 0;
		can.transform.GetChild(15).gameObject.SetActive (true);
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			AudioListener.pause = false;
			AudioListener.volume = 1f;
		} else if (PlayerPrefs.GetInt ("Sound") == 1) {
			AudioListener.pause = true;
			AudioListener.volume = 0f;
		}
		// Always loads "Level3", whatever level is being played.
		Application.LoadLevel("Level3");
		
		
	}
	public void MainMenu()
	{
		Click ();

		Time.timeScale = 1f;
		Controler.cullprit = 0;
		can.transform.GetChild(15).gameObject.SetActive (true);
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			AudioListener.pause = false;
			AudioListener.volume = 1f;
		} else if (PlayerPrefs.GetInt ("Sound") == 1) {
			AudioListener.pause = true;
			AudioListener.volume = 0f;
		}
		Application.LoadLevel("MainMenu");
	}

	public void FireMomentDown()
	{
		FireMoment ();
		// Stays 1 until FireMomentUp runs on button release.
		PlayerPrefs.SetInt ("FireButton", 1);
		fireCounter++;
		aud.PlayOneShot (fireSound);
		// The prefab is loaded from Resources on every shot and aligned with this camera's
		// rotation.
		Instantiate(Resources.Load("Bullet"),bulletInsPosition.transform.position,transform.rotation);
	}
	public void FireMomentUp()
	{
		PlayerPrefs.SetInt ("FireButton",0);
	}

	/// <summary>
	/// Entering the scope view shows Canvas children 0 and 2, hides the parent's first three
	/// children and narrows the view to zoomIn. Leaving it reverses each step and restores 60
	/// degrees.
	/// </summary>
	public void SwitchControlMoment()
	{
		if (switchModeFlag) {
			can.transform.GetChild (0).gameObject.SetActive (false);
			can.transform.GetChild (2).gameObject.SetActive(false);
			switchModeFlag = false;
			can.transform.GetChild (1).GetComponent<Image> ().overrideSprite = aimMode;
			transform.parent.GetChild(0).gameObject.SetActive(true);
			transform.parent.GetChild(1).gameObject.SetActive(true);
			transform.parent.GetChild(2).gameObject.SetActive(true);
			cam.fieldOfView = 60;
		} else  {
			can.transform.GetChild (0).gameObject.SetActive (true);
			can.transform.GetChild (2).gameObject.SetActive(true);
			switchModeFlag = true;
			can.transform.GetChild (1).GetComponent<Image> ().overrideSprite = regularMode;
			transform.parent.GetChild(0).gameObject.SetActive(false);
			transform.parent.GetChild(1).gameObject.SetActive(false);
			transform.parent.GetChild(2).gameObject.SetActive(false);
			cam.fieldOfView = zoomIn;
		}
	}
	/// <summary>
	/// Reads switchModeFlag but never flips it, and only sets the "Aiming" animator bools. Its true
	/// branch also restores the normal view directly. GunSelection values other than 1–3 update
	/// only the parent's Animator.
	/// </summary>
	public void SwitchControl()
	{
		if (switchModeFlag) {
			sniperAnim.SetBool ("Aiming", false);
			can.transform.GetChild (0).gameObject.SetActive (false);
			can.transform.GetChild (2).gameObject.SetActive(false);
			can.transform.GetChild (1).GetComponent<Image> ().overrideSprite = aimMode;
			transform.parent.GetChild(0).gameObject.SetActive(true);
			transform.parent.GetChild(1).gameObject.SetActive(true);
			transform.parent.GetChild(2).gameObject.SetActive(true);
			cam.fieldOfView = 60;
			if (PlayerPrefs.GetInt ("GunSelection") == 1) {
				fPS1.GetComponent <FPS1> ().anim.SetBool ("Aiming", false);
			} else if (PlayerPrefs.GetInt ("GunSelection") == 2) {
				fPS2.GetComponent<FPS1>().anim.SetBool("Aiming",false);
				
			}
			if(PlayerPrefs.GetInt("GunSelection")==3)
			{
				fPS3.GetComponent<FPS1>().anim.SetBool("Aiming",false);
			}
		} else {
			sniperAnim.SetBool ("Aiming", true);

			if (PlayerPrefs.GetInt ("GunSelection") == 1) {
				fPS1.GetComponent <FPS1> ().anim.SetBool ("Aiming", true);
			} else if (PlayerPrefs.GetInt ("GunSelection") == 2) {
				fPS2.GetComponent<FPS1>().anim.SetBool("Aiming",true);
			}
			if(PlayerPrefs.GetInt("GunSelection")==3)
			{
				fPS3.GetComponent<FPS1>().anim.SetBool("Aiming",true);

			}
		}
	}

	public void LoadGameOver()
	{
		print ("GameOverSniperControl");
		can.transform.GetChild(15).gameObject.SetActive (true);
		// Condition 2 is stored before the GameOver scene loads.
		PlayerPrefs.SetInt ("Condition", 2);
		Application.LoadLevel ("GameOver");
	}
	void Click()
	{
		aud.PlayOneShot (clickSound);
	}
	void  InactiveCamera()
	{
		// Levels children are zero-based, so Level 1 hides the first child of child 0.
		level.GetChild (PlayerPrefs.GetInt ("Level") - 1).transform.GetChild (0).gameObject.SetActive (false);
		can.transform.GetChild (1).gameObject.SetActive (true);
		can.transform.GetChild(5).gameObject.SetActive(false);
		can.transform.GetChild(3).gameObject.SetActive(false);
	}
}
