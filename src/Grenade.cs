/*
 * Launches a physics grenade forward and up, then spawns the explosion prefab on contact with an
 * enemy or after timer seconds.
 */
using UnityEngine;

public class Grenade : MonoBehaviour {

	public float speed = 20;
	public float timer = 3;
	public GameObject explosion;

	// Use this for initialization
	void Start () {
		// The velocity is given in local space, so it follows the grenade's facing: 5 up and speed
		// forward.
		rigidbody.velocity = transform.TransformDirection(new Vector3(0, 5, speed));
	}

	void OnCollisionEnter(Collision col) {
		if(col.gameObject.tag.Equals("Enemy")) {
			Explode();
		}
	}

	// Update is called once per frame
	void Update () {
		if(timer > 0) {
			timer -= Time.deltaTime;
		}
		if(timer < 0) {
			timer = 0;
		}
		
		if(timer == 0) {
			Explode();
		}
	}

	void Explode() {
		// The explosion prefab is spawned before the grenade is destroyed, so it gets the
		// grenade's final position and rotation.
		Instantiate (explosion, transform.position, transform.rotation);
		Destroy (gameObject);
	}
}
