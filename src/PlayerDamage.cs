/*
 * Tracks player health, sends it to the game UI each frame, and drives a heartbeat sound's pitch
 * and a noise sprite's tint from it. Damage spawns blood and ends the game at zero or below;
 * health boxes heal. RedNoise holds the overlay opaque red until NormalNoise restores white and
 * health-based alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerDamage : MonoBehaviour {

	private UIGame uigame;

	public int health = 100;

	public GameObject blood;

	GameObject noise;

	public AudioSource hearthAudio;

	private float pitch;

	private float green = 1f;
	private float blue = 1f;
	private float alpha;
	private bool hideFlag;
	
	// Use this for initialization
	void Start () {
		uigame = FindObjectOfType<UIGame>();
		noise = GameObject.FindGameObjectWithTag("Noise");	
	}
	
	// Update is called once per frame
	void Update () {
		
		uigame.SetHP(health);

		if(health > 30) 
		{
			// Pitch rises as health falls, e.g. 50 health gives 1.6.
			pitch = (100.0f / health) * 0.8f;
			hearthAudio.pitch = pitch;
		}

		if (!hideFlag)
		{
			// E.g. full health gives alpha 0.2.
			alpha = (100.0f / health) * 0.2f;
		}

		noise.GetComponent<SpriteRenderer>().color = new Color(1, green, blue, alpha);

	}

	public void Damage(int damage)
	{
		health -= damage;
		if (health <= 0) {
			hearthAudio.Stop();
			uigame.Complete(false, 0);
		}
		Instantiate (blood, this.gameObject.transform.position, this.gameObject.transform.rotation);
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag.Equals("healthBox") && health < 100) 
		{
			// Heals 20, capped at 100.
			health += 20;
			if (health > 100) 
			{
				health = 100;
			}

			Destroy (col.gameObject);
		}
	}

	public void RedNoise()
	{
		green = 0;
		blue = 0;
		alpha = 1;
		hideFlag = true;
	}

	public void NormalNoise()
	{
		green = 1;
		blue = 1;
		hideFlag = false;
	}
}
