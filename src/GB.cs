/*
 * Loads the "Splash" scene five seconds after Start, using Invoke.
 */
using UnityEngine;

public class GB : MonoBehaviour {

	void Start () 
	{
		Invoke ("Load",5f);
	}

	void Load()
	{
		Application.LoadLevel("Splash");
	}
}
