/*
 * Each physics step casts a ray from this object's first child along its forward axis. A hit on a
 * collider with one of the nine character tags shows that character's second-to-last child. Within
 * 1000 units the hit becomes the current target, and if the "FireButton" PlayerPrefs value is 1,
 * Dead is called on its Controler. Killing a blackSheep lowers the static Controler.cullprit and
 * the counter text; at zero, the completion dialogue runs at 2 seconds and the GameOver scene
 * loads at 5. Rotation comes from the "xaxis" and "yaxis" PlayerPrefs values, which Start and
 * every touch reset to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class AimPoint : MonoBehaviour
{
    public Texture2D aimWhite;
    public Texture2D aimRed;

	public GameObject currentEnemy;
    public GameObject convictKill;

	private Rect position;
	private GameObject cam;
	private GameObject can;

    public Text enemiesKilledText;
    public float speedToRotate;

    Touch touch;
    float yRotation;
    float xRotation;
    
    public delegate void Inactive();
    /// <summary>
    /// Raised when the ray hits a non-character collider outside levels 1 and 2; each enabled
    /// Controler subscribes and hides its own second-to-last child in response.
    /// </summary>
    public static event Inactive InactiveThreat;

    public bool active;

    public bool onceTemp;

	void Start ()
	{	
		// PlayerPrefs persist between sessions, so the axis values are zeroed here to keep stale
		// input from turning the view on the first step.
		PlayerPrefs.SetFloat ("xaxis", 0);
		PlayerPrefs.SetFloat ("yaxis", 0);
		PlayerPrefs.SetInt ("Aiming", 0);
		can = GameObject.Find ("Canvas");
		// The rig is this object itself; its first child is both the ray origin and the ray
		// direction source.
		cam = this.gameObject;
    }
    
    void FixedUpdate ()
    {
        RaycastHit hit;
        Vector3 fwd = cam.transform.GetChild(0).transform.TransformDirection (Vector3.forward);
		// When the ray hits nothing at all, neither branch runs, so active and currentEnemy keep
		// their values from the last hit.
		if (Physics.Raycast (cam.transform.GetChild(0).transform.position, fwd, out hit, Mathf.Infinity)) {
            if (hit.collider.tag == "Farmer" || hit.collider.tag == "StreetSweeper" || hit.collider.tag == "ToughGuy" || hit.collider.tag == "FatGuy" || hit.collider.tag =="TallGuy" || hit.collider.tag == "ManA" || hit.collider.tag == "ManB" || hit.collider.tag == "ManC" || hit.collider.tag == "ManD")
            {
                // Needs at least two children; this is the same child that Controler.Inactive
                // switches off.
                hit.collider.transform.GetChild (hit.collider.gameObject.transform.childCount - 2).gameObject.SetActive (true);
			    if (hit.distance < 1000f)
			    {
                    active = true;
    
				    PlayerPrefs.SetString ("CurrentEnemy", hit.collider.gameObject.name);
				    currentEnemy = hit.collider.gameObject;
                    // Dead sets "FireButton" back to 0, so one press kills at most one target.
                    if (PlayerPrefs.GetInt ("FireButton") == 1)
                    {
                        currentEnemy.GetComponent<Controler> ().Dead ();
                        // Example: with two blackSheep in the level cullprit starts at 2; the
                        // first kill shows 1, the second reaches 0 and schedules both completion
                        // calls.
                        if (Controler.cullprit != 0)
                        {
                            if (currentEnemy.GetComponent<Controler>().blackSheep)
                            {
                                Controler.cullprit--;
                                can.transform.GetChild(14).transform.GetChild(0).GetComponent<Text>().text = Controler.cullprit.ToString();
                                if (Controler.cullprit == 0)
                                {
                                    print("Level Complete");
                                    Invoke("MissionComplete",5f);
                    	            Invoke ("MissionCompleteDialouge",2f);
                                }
                            }
                        }
                    }
			    }
            }
			else
			{
                // In levels 1 and 2 the event is skipped, so markers already shown stay visible.
                if (PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2)
                {

                }
                else if (InactiveThreat != null)
                    InactiveThreat();

                active = false;
                
				currentEnemy = null;
				PlayerPrefs.SetString ("CurrentEnemy", null);
			}
		}

        Vector3 forward1 = cam.transform.GetChild(0).transform.TransformDirection (Vector3.forward) * 1000;
        Debug.DrawRay (cam.transform.GetChild(0).transform.position, forward1, Color.red);

        // These are quaternion components, not angles; for a pure pitch, |x| below 0.5 means less
        // than 60 degrees, and leaving that range snaps the rig back to identity.
        yRotation = transform.rotation.y;
        xRotation = transform.rotation.x;
        if (xRotation < 0.5 && xRotation > -0.5)
        {
            // Vertical input is negated into pitch and horizontal input becomes yaw, both scaled
            // by deltaTime and speedToRotate.
            transform.Rotate (-PlayerPrefs.GetFloat ("yaxis") * Time.deltaTime * speedToRotate, PlayerPrefs.GetFloat ("xaxis") * Time.deltaTime * speedToRotate, 0);
        }
        else
        {
            transform.rotation = Quaternion.identity;
        }

        // Rotating about local axes builds up roll over time, so the z angle is zeroed each step.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x,transform.eulerAngles.y,0);

        // All five touch phases zero both axes, so while any touch is on screen the axis values
        // are held at 0 every step.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Canceled)
            {
                PlayerPrefs.SetFloat ("xaxis", 0);
		        PlayerPrefs.SetFloat ("yaxis", 0);
            }
            if (touch.phase == TouchPhase.Ended)
            {
                PlayerPrefs.SetFloat ("xaxis", 0);
		        PlayerPrefs.SetFloat ("yaxis", 0);
            }
            if (touch.phase == TouchPhase.Moved)
            {
                PlayerPrefs.SetFloat ("xaxis", 0);
		        PlayerPrefs.SetFloat ("yaxis", 0);
            }
            if (touch.phase == TouchPhase.Stationary)
            {
                PlayerPrefs.SetFloat ("xaxis", 0);
		        PlayerPrefs.SetFloat ("yaxis", 0);
            }
            if (touch.phase == TouchPhase.Began)
            {
                PlayerPrefs.SetFloat ("xaxis", 0);
		        PlayerPrefs.SetFloat ("yaxis", 0);
            }
        }
    }

    /// <summary>
    /// "Condition" tells the GameOver scene the outcome: 2 here, 1 in MissionComplete.
    /// </summary>
    private void LoadGameOver()
    {
        can.transform.GetChild(15).gameObject.SetActive(true);
        PlayerPrefs.SetInt("Condition", 2);
        Application.LoadLevel("GameOver");
    }


    private void MissionComplete()
    {
        can.transform.GetChild(15).gameObject.SetActive(true);
        PlayerPrefs.SetInt("Condition", 1);
        Application.LoadLevel("GameOver");
        print("Good Job All enemies are killed");
    }
    private void MissionCompleteDialouge()
    {
        // Canvas child 4 is the dialogue panel, with title text at child 0 and message text at
        // child 1; Controler fills the same panel for failures.
        can.transform.GetChild(4).gameObject.SetActive(true);
        can.transform.GetChild(4).transform.GetChild(0).GetComponent<Text>().text = "Mission Complete";
        can.transform.GetChild(4).transform.GetChild(1).GetComponent<Text>().text = "All the cullprits are dead";
    }
}
