/*
 * Each LateUpdate turns the camera's rotation speed into a tilt and eases the weapon's local
 * rotation toward its starting rotation minus that tilt; genericShooter sets doaim, which cuts the
 * tilt limit to a sixth.
 */
using UnityEngine;

public class weaponSway : MonoBehaviour {
	public Transform myCamera;
	Vector3 originalLocalRot, prevRotation;
	public bool doaim;
	public float maxrotate = 15f, speed = 2.0f, smooth = 0.3f;
	public float Ytilt, Xtilt;
	private float clamp;
    void Start() {
        originalLocalRot = transform.localEulerAngles;
        prevRotation = myCamera.transform.eulerAngles;
    }

    void LateUpdate() {
		if (doaim) {
			clamp = maxrotate / 6;
		} else {
			clamp = maxrotate;
		}
        Vector3 delta = new Vector3(Mathf.DeltaAngle(prevRotation.x, myCamera.transform.eulerAngles.x), Mathf.DeltaAngle(prevRotation.y, myCamera.transform.eulerAngles.y), 0) / Time.deltaTime;
        prevRotation = myCamera.transform.eulerAngles;
        // Degrees per second are divided by 20, floored, then clamped: a 60°/s turn gives 3, and
        // while aiming the limit of 15 becomes 2.5.
        Ytilt = delta.y / 20;
        Xtilt = delta.x / 20;
        Ytilt = Mathf.Floor(Ytilt);
        Xtilt = Mathf.Floor(Xtilt);
        Ytilt = Mathf.Clamp(Ytilt, -clamp, clamp);//clamp is to "limit" maximum rotate for scopes etc.
        Xtilt = Mathf.Clamp(Xtilt, -clamp, clamp);
        Vector3 rot = new Vector3(originalLocalRot.x - Xtilt, originalLocalRot.y - Ytilt, originalLocalRot.z);
        transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(rot), smooth * Time.deltaTime * speed);
    }
}
