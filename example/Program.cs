/*
 * Builds a level's scene from plain GameObjects and components and drives it with Engine.Frame,
 * printing the HUD after each step. Main picks the level from the first argument, builds it
 * through Level, then keeps spawning a zombie, blowing it up with a clone of the grenade template
 * and running two half-second frames until any portal is active; it then walks the player into
 * that portal. Level must run before anything clones grenade, since Level fills that field.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// The start: builds one level's scene out of the scripts, as the editor would, and plays it.
public class Program {

	/// <summary>
	/// Inactive template, so its own components never get Start or Update; the clones made by
	/// Object.Instantiate start active.
	/// </summary>
	public static GameObject grenade;

	static void Main(string[] args) {
		MApplication.CurrentLevel = args.Length > 0 ? int.Parse(args[0]) : 1;
		var player = Level();
		var counter = player.GetComponent<KillCounter>();
		var ui = Object.FindObjectOfType<UIGame>();
		Action show = () => Console.WriteLine("kills " + counter.killCount.text + ", HP " + ui.hpSlider.value + ", mission: " + counter.mission.text);
		Engine.Frame(0.5f);
		show();
		// The first zombie stands within the blast's reach of the player.
		for(int i = 0; !Array.Exists(counter.portals, p => p.active); i++) {
			// Zombies stand at x = 4, 14, 24 and so on, one per pass.
			var zombie = Zombie(new Vector3(4 + 10 * i, 0, 0));
			// A Collision naming the zombie, sent to the fresh clone, acts as the grenade hitting
			// it.
			Object.Instantiate(grenade, zombie.transform.position, Quaternion.identity).SendMessage("OnCollisionEnter", new Collision { gameObject = zombie });
			Engine.Frame(0.5f);
			Engine.Frame(0.5f);
			show();
		}
		player.SendMessage("OnTriggerEnter", Array.Find(counter.portals, p => p.active).GetComponent<Collider>());
		Engine.Frame(0.5f);
		Console.WriteLine("coins " + PlayerPrefs.GetFloat("coins"));
		Console.WriteLine((ui.completePanel.gameObject.active ? "complete" : "game over") + " panel");
	}

	/// <summary>
	/// Awake runs inside each AddComponent, before the fields below are wired; Start waits for the
	/// first Engine.Frame, when everything is set.
	/// </summary>
	public static GameObject Level() {
		var hud = new GameObject();
		var ui = hud.AddComponent<UIGame>();
		ui.hpSlider = hud.AddComponent<Slider>();
		ui.menuManager = hud.AddComponent<MenuPanelManager>();
		ui.completePanel = new GameObject { active = false }.AddComponent<Animator>();
		ui.gameOverPanel = new GameObject { active = false }.AddComponent<Animator>();
		ui.stars = new[] { new GameObject(), new GameObject(), new GameObject() };
		new GameObject { tag = "Noise" }.AddComponent<SpriteRenderer>();

		var player = new GameObject { tag = "Player" };
		player.AddComponent<Collider>();
		var damage = player.AddComponent<PlayerDamage>();
		damage.blood = new GameObject { tag = "Blood", active = false };
		damage.hearthAudio = player.AddComponent<AudioSource>();
		var counter = player.AddComponent<KillCounter>();
		counter.hearthsound = damage.hearthAudio;
		counter.killCount = hud.AddComponent<Text>();
		counter.killCount.text = "0";
		counter.mission = hud.AddComponent<Text>();
		counter.missionCenter = hud.AddComponent<Text>();
		counter.portals = new GameObject[3];
		for(int i = 0; i < 3; i++) {
			(counter.portals[i] = new GameObject { tag = "Portal", active = false }).AddComponent<Collider>();
		}

		var explosion = new GameObject { active = false };
		explosion.AddComponent<Explosion>();
		grenade = new GameObject { active = false };
		grenade.AddComponent<Rigidbody>();
		grenade.AddComponent<Grenade>().explosion = explosion;
		return player;
	}

	public static GameObject Zombie(Vector3 position) {
		var zombie = new GameObject { tag = "Enemy" };
		zombie.transform.position = position;
		zombie.AddComponent<Collider>();
		zombie.AddComponent<Status>();
		return zombie;
	}
}
