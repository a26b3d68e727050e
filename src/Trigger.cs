/*
 * Outside the MainMenu scene, stores on the parent's Controler the character that enters this
 * trigger, if it carries one of nine listed tags.
 */
using UnityEngine;
public class Trigger : MonoBehaviour
{
	
	// Use this for initialization
	void Start()
	{
	
	}


	
	void OnTriggerEnter(Collider col)
	{
		if (Application.loadedLevelName!="MainMenu"){
		if(col.gameObject.tag=="Farmer" || col.gameObject.tag=="StreetSweeper" || col.gameObject.tag=="ToughGuy" || col.gameObject.tag=="FatGuy" || col.gameObject.tag=="TallGuy" || col.gameObject.tag=="ManA" || col.gameObject.tag=="ManB" || col.gameObject.tag=="ManC" || col.gameObject.tag=="ManD")
		{
			// Each qualifying entry overwrites the previous suspect.
			transform.parent.GetComponent<Controler>().suspect=col.gameObject;
			
		}
		}
	}
}
