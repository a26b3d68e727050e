/*
 * Whenever a collider with one of the nine character tags enters this trigger, it turns on this
 * object's first child and the first child of "RecordingCamera", which is looked up once in Start.
 */
using UnityEngine;

public class EscapeDoor : MonoBehaviour
{
    private Transform recCamera;

    void Start()
    {
        recCamera = GameObject.Find("RecordingCamera").transform.GetChild(0).transform;
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Farmer" || col.gameObject.tag == "StreetSweeper" || col.gameObject.tag == "ToughGuy" || col.gameObject.tag == "FatGuy" || col.gameObject.tag == "TallGuy" || col.gameObject.tag == "ManA" || col.gameObject.tag == "ManB" || col.gameObject.tag == "ManC" || col.gameObject.tag == "ManD")
        {
            transform.GetChild(0).gameObject.SetActive(true);
            recCamera.gameObject.SetActive(true);
        }
    }
}
