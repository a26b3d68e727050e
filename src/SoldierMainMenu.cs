/*
 * Cycles animation: aims after 15 seconds, returns to Idle 2 seconds later, then aims again every
 * 14 seconds.
 */
using UnityEngine;
public class SoldierMainMenu : MonoBehaviour
{
	
	private Animation anim;
	
	// Use this for initialization
	void Start()
	{
		anim = GetComponent<Animation>();
		Invoke("Aim", 15f);
	}

	void Aim()
	{
		anim.CrossFade("StandingAim");
		Invoke("Idle", 2f);
	}

	void Idle()
	{
		anim.CrossFade("Idle");
		Invoke("Aim", 12f);
	}
}
