/*
 * Both Start and Update are empty, so the component does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    void Start()
    {


    }

    void Update()
    {

    }
}
