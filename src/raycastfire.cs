using UnityEngine;

/// <summary>
/// Casts the weapon's shots from this object. genericShooter copies its ballistics here in
/// onstart and sends "fire" for each shot.
/// </summary>
public class raycastfire : MonoBehaviour {
	public float inaccuracy;
	public float damage;
	public float range;
	public float force;
	public int projectilecount;

	void fire() {
		for (int i = 0; i < projectilecount; i++) {
			// Each ray leans off forward by up to inaccuracy on both side axes.
			Vector3 direction = transform.TransformDirection(new Vector3(Random.Range(-inaccuracy, inaccuracy), Random.Range(-inaccuracy, inaccuracy), 1f)).normalized;
			RaycastHit hit;
			if (Physics.Raycast(transform.position, direction, out hit, range)) {
				Rigidbody body = hit.collider.GetComponent<Rigidbody>();
				if (body) {
					body.AddForce(direction * force);
				}
				hit.collider.SendMessage("Damage", damage, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
