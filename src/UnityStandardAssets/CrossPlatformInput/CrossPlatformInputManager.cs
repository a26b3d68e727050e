using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>
    /// One place to read input on every platform; here it hands on to Input.
    /// </summary>
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name)
        {
            return Input.GetAxis(name);
        }


        public static bool GetButtonDown(string name)
        {
            return Input.GetButtonDown(name);
        }
    }
}
