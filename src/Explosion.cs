/*
 * On spawn, applies one round of hits to everything tagged Enemy or Player inside a sphere, then
 * removes itself after timeout seconds.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

	public float radius = 5.0f;
	public float power = 10.0f;
	public float damage = 100.0f;

	public float timeout = 2f;

	// Use this for initialization
	void Start () {
		Vector3 explosionPos = transform.position;
		Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
		foreach (Collider hit in colliders) {
			// The push direction is the hit object's own forward axis, not the direction away from
			// the blast.
			Vector3 dir = hit.transform.TransformDirection(Vector3.forward);

			if(hit.gameObject.tag.Equals("Enemy")) {
				// Enemies take 10000 damage with a push of 500 times that direction, whatever
				// radius is set to.
				hit.gameObject.GetComponent<Status>().ApplyDamage(10000, dir * 500);
			}

			if(hit.gameObject.tag.Equals("Player")) {
				hit.gameObject.GetComponent<PlayerDamage>().Damage(20);
			}
		}

		Destroy(gameObject, timeout);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
