/*
 * Places the player rig and builds the level from PlayerPrefs. "Level" values 1 to 15 each set a
 * spawn position and yaw and activate child (level minus 1) under the "Levels" object; any other
 * value uses a default pose and activates no group. "GunSelection" 1 to 3 enables the matching
 * weapon child under the rig's fourth child. Levels 5 and 10 also show Canvas child 7 once,
 * tracked by saved flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContractKiller : MonoBehaviour
{

    private Animator sniperAnim;
    private Transform level;
    private GameObject can;

    public delegate void Zoom();
    public static event Zoom ZoomMoment;


    void Start()
    {
        // GameObject.Find only returns active objects, so "Canvas" and "Levels" must be active
        // when the scene starts.
        can = GameObject.Find("Canvas");
        sniperAnim = transform.GetComponent<Animator>();
        level = GameObject.Find("Levels").transform;
        // Values 1 to 3 enable children 1 to 3 of child 3, never child 0; any other value enables
        // no weapon.
        if (PlayerPrefs.GetInt("GunSelection") == 1)
        {
            transform.GetChild(3).transform.GetChild(1).gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("GunSelection") == 2)
        {
            transform.GetChild(3).transform.GetChild(2).gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("GunSelection") == 3)
        {
            transform.GetChild(3).transform.GetChild(3).gameObject.SetActive(true);
        }
        // Example: Level 4 activates Levels child 3 and places the rig at (128.76, 24.971,
        // 328.417) with yaw 295.4.
        if (PlayerPrefs.GetInt("Level") == 1)
        {
            transform.position = new Vector3(123.834f,24.95f,429.169f);
            transform.localRotation = Quaternion.Euler(0,234.61f,0);
            level.GetChild(0).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Level") == 2)
        {
            transform.position = new Vector3(123.15f,24.95f,430.015f);
            transform.localRotation = Quaternion.Euler(0,246.28f,0);
            level.GetChild(1).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Level") == 3)
        {
            transform.position = new Vector3(123.15f,24.95f,430.015f);
            transform.localRotation = Quaternion.Euler(0,212.84f,0);
            level.GetChild(2).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Level") == 4)
        {
            transform.position = new Vector3(128.76f,24.971f,328.417f);
            transform.localRotation = Quaternion.Euler(0,295.4f,0);
            level.GetChild(3).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Level") == 5)
        {
            transform.position = new Vector3(128.76f,24.971f,328.417f);
            transform.localRotation = Quaternion.Euler(0,295.4f,0);
            level.GetChild(4).gameObject.SetActive(true);
            // "Yy" starts at 0, so the first visit to level 5 shows Canvas child 7 and saves 1;
            // later visits skip it.
            if (PlayerPrefs.GetInt("Yy") == 0)
            {
            	can.transform.GetChild(7).gameObject.SetActive(true);
            	PlayerPrefs.SetInt("Yy",1);
            }
        }
        else if (PlayerPrefs.GetInt("Level") == 6)
        {
            transform.position = new Vector3(128.76f, 24.971f, 328.417f);
            transform.localRotation = Quaternion.Euler(0,295.4f,0);
            level.GetChild(5).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Level") == 7)
        {
            // Levels 7 to 11, 14 and 15 share this position with yaw 0.
            transform.position = new Vector3(128.76f, 24.971f, 328.417f);
            transform.localRotation = Quaternion.Euler(0,0,0);
            level.GetChild(6).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Level") == 8)
        {
            transform.position = new Vector3(128.76f, 24.971f, 328.417f);
            transform.localRotation = Quaternion.Euler(0,0,0);
            level.GetChild(7).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Level") == 9)
        {
            transform.position = new Vector3(128.76f, 24.971f, 328.417f);
            transform.localRotation = Quaternion.Euler(0,0,0);
            level.GetChild(8).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Level") == 10)
        {
            transform.position = new Vector3(128.76f, 24.971f, 328.417f);
            transform.localRotation = Quaternion.Euler(0,0,0);
            level.GetChild(9).gameObject.SetActive(true);
            // Uses its own key, "Xx", so the level 10 prompt is tracked apart from the level 5
            // one.
            if (PlayerPrefs.GetInt("Xx") == 0)
            {
            	can.transform.GetChild(7).gameObject.SetActive(true);
            	PlayerPrefs.SetInt("Xx",1);
            }

        }
        else if (PlayerPrefs.GetInt("Level") == 11)
        {
            transform.position = new Vector3(128.76f, 24.971f, 328.417f);
            transform.localRotation = Quaternion.Euler(0,0,0);
            level.GetChild(10).gameObject.SetActive(true);

        }
        else if (PlayerPrefs.GetInt("Level") == 12)
        {
            transform.position = new Vector3(123.15f,24.95f,430.015f);
            transform.localRotation = Quaternion.Euler(0,212.84f,0);
            level.GetChild(11).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Level") == 13)
        {
            transform.position = new Vector3(123.15f,24.95f,430.015f);
            transform.localRotation = Quaternion.Euler(0,212.84f,0);
            level.GetChild(12).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Level") == 14)
        {
            transform.position = new Vector3(128.76f, 24.971f, 328.417f);
            transform.localRotation = Quaternion.Euler(0,0,0);
            level.GetChild(13).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Level") == 15)
        {
            transform.position = new Vector3(128.76f, 24.971f, 328.417f);
            transform.localRotation = Quaternion.Euler(0,0,0);
            level.GetChild(14).gameObject.SetActive(true);
        }
        else
        {
            // Also reached when "Level" is unset, since GetInt then returns 0; the rig gets the
            // level 4 to 6 pose and no level group is activated.
            transform.position = new Vector3(128.76f, 24.971f, 328.417f);
            transform.localRotation = Quaternion.Euler(0,295.4f,0);
        }

    }

    public void SwitchControlMoment()
    {

    }
}
