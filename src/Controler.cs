/*
 * Drives one character. At Start, a character whose second-to-last child has a first child with x
 * scale of at least 0.1 is flagged blackSheep, added to the static cullprit count shared with
 * AimPoint, and scheduled to Attack its suspect. Attack, if the suspect still lives, plays an
 * attack animation, hides HUD children, cancels every character's pending Attack through
 * stopInvoke, and loads the failure scene after 5 seconds. Characters with move set walk through
 * the children of waypoints and fail the level when they reach the object named Escape. AimPoint
 * calls Dead when a character is shot.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controler : MonoBehaviour {

	public GameObject suspect;
	private Animator anim;
	private Rigidbody rb;

	public Transform ikFace;
	public Transform ikBelly;

	private GameObject can;

	public Transform waypoints;

	public bool blackSheep;
    public bool ikActive;
	public bool isDead;

	private Transform recCamera;

	public bool move;

	private int countWayPoints;
    public delegate void Stop();
    /// <summary>
    /// Every enabled Controler subscribes, so raising it cancels the pending Attack on all of them,
    /// this one included.
    /// </summary>
    public static event Stop stopInvoke;
	/// <summary>
	/// Static, so it is shared by all characters and survives scene loads; in this file it is reset
	/// to 0 only in LoadGameOver.
	/// </summary>
	public static int cullprit = 0;

	/// <summary>
	/// Subscriptions are paired with the removals in OnDisable; a new delegate over the same target
	/// and method compares equal, so -= removes it.
	/// </summary>
	void OnEnable()
	{
		SniperControl.FireMoment += new SniperControl.Fire(OnFloor);
		AimPoint.InactiveThreat += new AimPoint.Inactive (Inactive);
        stopInvoke += new Stop(stopAllInvoke);
	}

    void OnDisable()
    {
        SniperControl.FireMoment -= new SniperControl.Fire(OnFloor);
        AimPoint.InactiveThreat -= new AimPoint.Inactive(Inactive);
        stopInvoke -= new Stop(stopAllInvoke);
    }

    void Start ()
    {
		anim = GetComponent<Animator> ();
		can = GameObject.Find ("Canvas");
		recCamera = GameObject.Find ("RecordingCamera").transform;
		// Example: a marker child with x scale 0.1 makes this character a blackSheep; 0.05 does
		// not.
		if (transform.GetChild (transform.childCount - 2).transform.GetChild(0).transform.localScale.x >= 0.1f)
		{
            
			blackSheep = true;
            // Levels 1 and 2 wait a fixed 70 seconds; other levels pick a random float between 15
            // and 30 seconds.
            if (PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2)
            {
                Invoke("Attack", 70f);
            }
            
            else
                Invoke ("Attack", Random.Range (15f, 30f));
            cullprit++;
            // Both texts get the running count, so after every culprit's Start the counter reads
            // n/n; AimPoint later lowers only the first text.
            can.transform.GetChild (14).transform.GetChild (0).GetComponent<Text> ().text = cullprit.ToString ();
            can.transform.GetChild (14).transform.GetChild (1).GetComponent<Text> ().text = "/" + cullprit.ToString ();
		}

		// A moving character has its Attack cancelled at once, so a moving blackSheep is still
		// counted but never attacks on a timer.
		if (move)
		{
            anim.SetFloat ("Run", 0.2f);
			transform.LookAt (waypoints.GetChild (countWayPoints));
			CancelInvoke ("Attack");
		}

		if (gameObject.tag == "Farmer")
		{
			anim.SetBool ("Talk", true);
		}
    }

	void OnAnimatorMove()
	{
		// Defining OnAnimatorMove takes over root motion; the character moves forward by the
		// "Speed" parameter in units per second.
		transform.Translate(Vector3.forward * Time.deltaTime * anim.GetFloat("Speed"));

    }

	public void Dead()
	{
		PlayerPrefs.SetInt ("FireButton", 0);
		GetComponent<BoxCollider> ().enabled = false;
		GetComponent<Rigidbody> ().isKinematic = true;
		GetComponent<Animator> ().enabled = false;
        // GetComponentsInChildren also returns this object's own transform, so the object is
        // switched off here and back on in the next step.
        foreach (Transform transChildren in GetComponentsInChildren<Transform>())
        {
            transChildren.gameObject.SetActive(false);
        }

        this.gameObject.SetActive (true);
		// After all children are switched off, only the last child is turned back on.
		transform.GetChild (transform.childCount - 1).gameObject.SetActive (true);
        if (blackSheep)
        {
            // Cancels the pending timer so a culprit shot before its timer fires never attacks.
            CancelInvoke("Attack");
        }
        isDead = true;
        GetComponent<Controler>().enabled = false;
        
    }

	/// <summary>
	/// Runs on every enabled character each time SniperControl raises FireMoment. ManA to ManD only
	/// schedule Stand; the other five tags also set "Working" to true.
	/// </summary>
	public void OnFloor()
	{
        if (gameObject.tag == "ManA" || gameObject.tag == "ManB" || gameObject.tag == "ManC" || gameObject.tag == "ManD")
        {

        }
        else if (gameObject.tag == "TallGuy" || gameObject.tag == "FatGuy" || gameObject.tag == "ToughGuy" || gameObject.tag == "Farmer" || gameObject.tag == "StreetSweeper")
        {
            anim.SetBool("Working", true);

        }
        Invoke("Stand", 7f);
	}

	public void Stand()
	{
        if (gameObject.tag == "ManA" || gameObject.tag == "ManB" || gameObject.tag == "ManC" || gameObject.tag == "ManD")
        {

        }
        else if (gameObject.tag == "TallGuy" || gameObject.tag == "FatGuy" || gameObject.tag == "ToughGuy" || gameObject.tag == "Farmer" || gameObject.tag == "StreetSweeper")
        {
            anim.SetBool("Working", false);
        }
        // Cancels any Stand calls still queued. Example: shots at 0 s and 3 s queue Stand at 7 s
        // and 10 s; the first one clears "Working" and cancels the second.
        CancelInvoke ("Stand");
	}

	public void Attack()
	{
        // suspect must be assigned and carry a Controler.
        if (!suspect.GetComponent<Controler>().isDead)
        {
            // Levels 1 to 3 and 13 to 15 use the hand attack and levels 4 to 12 the kick; for any
            // other level no trigger fires, but the rest still runs.
            if(PlayerPrefs.GetInt("Level") >= 1 && PlayerPrefs.GetInt("Level") <= 3)
            {
                anim.SetTrigger("Attack Hand");
            }
            else if(PlayerPrefs.GetInt("Level") >= 4 && PlayerPrefs.GetInt("Level") <= 6)
            {
                anim.SetTrigger("Attack Kick");
            }
            else if(PlayerPrefs.GetInt("Level") >= 7 && PlayerPrefs.GetInt("Level") <= 12)
            {
                anim.SetTrigger("Attack Kick");
            }
            else if(PlayerPrefs.GetInt("Level") >= 13 && PlayerPrefs.GetInt("Level") <= 15)
            {
                anim.SetTrigger("Attack Hand");
            }
            transform.GetChild (transform.childCount - 3).gameObject.SetActive (true);
            recCamera.GetChild(0).gameObject.SetActive(true);
            // The suspect's fourth-to-last and third-to-last children become IK targets;
            // OnAnimatorIK uses ikBelly for the right hand.
            ikFace = suspect.transform.GetChild(suspect.transform.childCount - 4).transform;
            ikBelly = suspect.transform.GetChild(suspect.transform.childCount -3).transform;
            can.transform.GetChild(0).gameObject.SetActive(false);
            can.transform.GetChild(1).gameObject.SetActive(false);
            can.transform.GetChild(2).gameObject.SetActive(false);
			// Hides this character's marker and cancels every character's queued Attack, so only
			// one crime ends the level.
			Inactive();
            stopInvoke();
            Invoke("LoadGameOver",5f);
            
			print ("a crime has been committed");
        }

        // Runs whether or not the suspect was alive, so each scheduled Attack acts at most once.
        CancelInvoke ("Attack");

    }

	public void AttackMomet()
	{
        // Only TallGuy, FatGuy and ToughGuy kill the suspect here, and hand IK is turned on only
        // in levels 13 to 15.
        if (gameObject.tag == "TallGuy" || gameObject.tag == "FatGuy" || gameObject.tag == "ToughGuy")
        {
            
            suspect.GetComponent<Controler>().Dead();
            if (PlayerPrefs.GetInt("Level") >= 13 && PlayerPrefs.GetInt("Level") <= 15)
            {
                ikActive = true;
            }
            Invoke("MissionFailDialouge",2f);
        }

	}

	public void AttackEndMomet(){
		ikActive = false;
	}



    /// <summary>
    /// Touching another character sets the run blend to 0, which stops the walk.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Farmer" || col.gameObject.tag == "StreetSweeper" || col.gameObject.tag == "ToughGuy" || col.gameObject.tag == "FatGuy" || col.gameObject.tag == "TallGuy" || col.gameObject.tag == "ManA" || col.gameObject.tag == "ManB" || col.gameObject.tag == "ManC" || col.gameObject.tag == "ManD")
        {
            anim.SetFloat("Run",0f);
        }
    }

    void stopAllInvoke()
    {
        CancelInvoke("Attack");
    }

	/// <summary>
	/// A reached waypoint is deactivated so it cannot trigger twice, and the character turns toward
	/// the next one. Example: with 6 waypoint children, reaching the third makes countWayPoints 3,
	/// which equals 6 minus 3, so the run speeds up to 0.7.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "WayPoints") {
			col.gameObject.SetActive (false);
			countWayPoints++;
			transform.LookAt (waypoints.transform.GetChild (countWayPoints));
            if (countWayPoints == waypoints.childCount - 3)
            {
                anim.SetFloat("Run", 0.7f);
            }
		} else if (col.gameObject.name == "Escape") {
			can.transform.GetChild(0).gameObject.SetActive(false);
			can.transform.GetChild(1).gameObject.SetActive(false);
			can.transform.GetChild(2).gameObject.SetActive(false);
			print("GameOver prisoner just escaped");
			Invoke("LoadGameOver",5f);
			Invoke ("MissionFailEscapeDialouge",4f);
		}
	}
    
	void Inactive()
	{
		transform.GetChild (transform.childCount - 2).gameObject.SetActive (false);
	}

	void OnAnimatorIK(){

		// anim is assigned in Start; the check skips IK for any pass that runs before Start.
		if(anim)
		{
			if (ikActive) {

 				//Set the right hand target position and rotation, if one has been assigned

 				//set the position and the rotation of the right hand where the external object is
 				anim.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
				anim.SetIKRotationWeight(AvatarIKGoal.RightHand, 1); 
                if (ikBelly != null)
                {
                    // Pulls the right hand fully onto the suspect's target child while ikActive is
                    // set; when it is clear, both weights drop to 0 and the animation plays
                    // unchanged.
                    anim.SetIKPosition(AvatarIKGoal.RightHand, ikBelly.position);
                    anim.SetIKRotation(AvatarIKGoal.RightHand, ikBelly.rotation);
                }
			}

			else {

				anim.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
 				anim.SetIKRotationWeight(AvatarIKGoal.RightHand, 0); 

 			}
		}
	}

    private void LoadGameOver()
    {
        can.transform.GetChild(15).gameObject.SetActive(true);
        // Clears the static count so the next scene starts counting culprits from zero.
        cullprit = 0;
        PlayerPrefs.SetInt("Condition", 2);
        Application.LoadLevel("GameOver");
    }


    private void MissionFailDialouge()
	{
		can.transform.GetChild (4).gameObject.SetActive (true);
		can.transform.GetChild (4).transform.GetChild (0).GetComponent<Text> ().text = "Mission Fail";
		can.transform.GetChild (4).transform.GetChild (1).GetComponent<Text> ().text = "A crime has been committed";
	}

	private void MissionFailEscapeDialouge()
	{
		can.transform.GetChild (4).gameObject.SetActive (true);
		can.transform.GetChild (4).transform.GetChild (0).GetComponent<Text> ().text = "Mission Fail";
		can.transform.GetChild (4).transform.GetChild (1).GetComponent<Text> ().text = "Pirsoner just escaped from prison";
	}
}
