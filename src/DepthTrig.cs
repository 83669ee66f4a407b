/*
 * When the player enters this trigger, it moves them to a spawn point, shows the depth object,
 * then returns them after 6 seconds.
 */
using UnityEngine;

public class DepthTrig : MonoBehaviour {

	public GameObject player;
	public GameObject playerSpawn;

	public GameObject depth;
	Vector3 oldPosition;

	// Use this for initialization
	void Start () {
		if(!player) {
			player = GameObject.FindGameObjectWithTag("Player");
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider col) {
		if(col.gameObject.tag.Equals("Player")) {
			depth.active = true;
			// The position is saved before the teleport so Return can put the player back exactly.
			oldPosition = player.transform.position;
			player.transform.position = playerSpawn.transform.position;
			Invoke("Return", 6);
			// This trigger object is removed at the same delay, so the effect happens only once.
			Destroy(gameObject, 6);
		}
	}

	void Return() {
		player.transform.position = oldPosition;
		depth.active = false;
	}
}
