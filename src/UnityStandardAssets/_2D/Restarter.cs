/*
 * Reloads the current scene when a collider tagged "Player" enters this 2D trigger; other tags are
 * ignored.
 */
using UnityEngine;

namespace UnityStandardAssets._2D
{


    public class Restarter : MonoBehaviour
    {

        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.tag == "Player")
            
            {
                // ... reload the level.
                Application.LoadLevel (Application.loadedLevelName);
            }
        }

    }
}
