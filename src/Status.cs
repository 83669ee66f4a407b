/*
 * Enemy health: each hit pushes any rigidbody, and the first hit that reaches zero counts one kill
 * and destroys it.
 */
using UnityEngine;

public class Status : MonoBehaviour {

	public int health = 100;

	public void ApplyDamage(int damage, Vector3 force) {
		if(health <= 0) {
			return;
		}
		health -= damage;
		if(rigidbody) {
			rigidbody.AddForce(force);
		}
		if(health <= 0) {
			FindObjectOfType<KillCounter>().EnemyDead(1);
			Destroy(gameObject);
		}
	}
}
