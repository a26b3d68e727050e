/*
 * Adds mouse X movement times a sensitivity, lower while Fire3 (aim) is held, to an unclamped
 * local yaw angle.
 */
using UnityEngine;

public class playerrotate : MonoBehaviour {
	private float rotationX;
	private float sensitivityX = 6f;
	public float aimSens = 2f;
	public float normalSens = 6f;

	void Start() {

	}

    void Update() {
		if (Input.GetButton ("Fire3")) {
			sensitivityX = aimSens;
		} else {
			sensitivityX = normalSens;
		}
        rotationX += Input.GetAxis("Mouse X") * sensitivityX;
        transform.localEulerAngles = new Vector3(0, rotationX, 0);
	}
}
