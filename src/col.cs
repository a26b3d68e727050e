/*
 * While a "ttr"-tagged collider is inside this trigger, scales this object to 3 and sets
 * LevelSelection.flag; exit restores scale 2 and clears it.
 */
using UnityEngine;
public class col : MonoBehaviour
{
	
	// Use this for initialization
	void Start()
	{
		
	}
	
	void OnTriggerEnter(Collider coll)
	{
		if (coll.gameObject.tag == "ttr")
		{
			LevelSelection.flag = true;
			transform.localScale = new Vector3(3f, 3f, 3f);
		}
	}
	void OnTriggerExit(Collider coll)
	{
		if (coll.gameObject.tag == "ttr")
		{
			transform.localScale = new Vector3(2f, 2f, 2f);
			LevelSelection.flag=false;
		}
	}
		
	}
