/*
 * xUnit facts that build small scenes by hand or through Program.Level, advance time with
 * Engine.Frame and deliver contacts with SendMessage. Engine state is static, so the constructor
 * clears the scene before each test and the assembly attribute stops tests from running in
 * parallel. Engine.now, PlayerPrefs and MApplication.CurrentLevel are not reset, so the tests
 * count time in relative frames and measure coins as a difference.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Tests {

	public Tests() {
		Engine.Reset();
	}

	/// <summary>
	/// A fresh tagged object with a collider, to pass as the other party of OnTriggerEnter.
	/// </summary>
	static Collider Hit(string tag) => new GameObject { tag = tag }.AddComponent<Collider>();

	[Fact]
	public void FlashlightDrainsWhileOnAndABatteryRecharges() {
		var f = new GameObject().AddComponent<Flashlight>();
		f.flashlight = new GameObject { active = false }.AddComponent<Light>();
		f.flashlight.range = 30;
		f.chargeSlider = f.gameObject.AddComponent<Slider>();
		Engine.Frame(1);
		Assert.True(f.flashlight.gameObject.active);
		// From range 30, the light that the first frame switched on is expected to have drained to
		// 29.8 after one second.
		Assert.Equal(29.8f, f.chargeSlider.value, 3);
		f.FlashChange();
		Engine.Frame(1);
		Assert.False(f.flashlight.gameObject.active);
		Assert.Equal(29.8f, f.chargeSlider.value, 3);
		var battery = Hit("Battery");
		f.gameObject.SendMessage("OnTriggerEnter", battery);
		Engine.Frame(1);
		Assert.Equal(30, f.chargeSlider.value);
		// Destroy is deferred to the next Frame, so the battery reads false only after it.
		Assert.False(battery);
	}

	[Fact]
	public void DepthTriggerTakesThePlayerDownAndBackAfterSixSeconds() {
		var player = Hit("Player");
		player.transform.position = new Vector3(1, 2, 3);
		var trig = new GameObject().AddComponent<DepthTrig>();
		trig.playerSpawn = new GameObject();
		trig.depth = new GameObject { active = false };
		Engine.Frame(1);
		trig.gameObject.SendMessage("OnTriggerEnter", Hit("Untagged"));
		Assert.False(trig.depth.active);
		trig.gameObject.SendMessage("OnTriggerEnter", player);
		Assert.True(trig.depth.active);
		// playerSpawn is a fresh object at the origin, so the player lands at zero.
		Assert.Equal(new Vector3(), player.transform.position);
		Engine.Frame(6);
		Assert.Equal(new Vector3(1, 2, 3), player.transform.position);
		Assert.False(trig.depth.active);
		Assert.False(trig);
	}

	[Fact]
	public void BlinkTogglesTheSpriteTwiceBehindTheEmptyPanel() {
		var blink = new GameObject().AddComponent<BlinkingSprite>();
		(blink.menuManager = blink.gameObject).AddComponent<MenuPanelManager>();
		(blink.UI = new GameObject()).AddComponent<Animator>();
		(blink.emptyPanel = new GameObject { active = false }).AddComponent<Animator>();
		blink.sprites = new[] { new GameObject(), new GameObject() };
		// index = 1 picks the second sprite; the test sets index, onceFlag and count directly
		// between half-second frames.
		var sprite = blink.sprites[blink.index = 1];
		blink.onceFlag = true;
		Engine.Frame(0.5f);
		Assert.True(sprite.active);
		blink.count = 0;
		Engine.Frame(0.5f);
		Assert.False(sprite.active);
		Assert.True(blink.emptyPanel.active);
		Assert.False(blink.UI.active);
		Engine.Frame(0.5f);
		blink.onceFlag = true;
		Engine.Frame(0.5f);
		Assert.True(sprite.active);
		Assert.True(blink.UI.active);
		Assert.False(blink.emptyPanel.active);
		Assert.False(blink.onceFlag);
	}

	[Fact]
	public void PlayerHealthShowsOnTheHudHealsAndEndsInGameOver() {
		var player = Program.Level().GetComponent<PlayerDamage>();
		var ui = Object.FindObjectOfType<UIGame>();
		var noise = GameObject.FindGameObjectWithTag("Noise").GetComponent<SpriteRenderer>();
		var box = Hit("healthBox");
		player.gameObject.SendMessage("OnTriggerEnter", box);
		Engine.Frame(1);
		// At full health the box is expected to stay.
		Assert.True(box);
		player.Damage(10);
		player.gameObject.SendMessage("OnTriggerEnter", box);
		Engine.Frame(1);
		// The box must bring 90 back up to 100 and then be destroyed.
		Assert.Equal(100, player.health);
		Assert.False(box);
		player.Damage(50);
		Engine.Frame(1);
		Assert.Equal(50, ui.hpSlider.value);
		// FindGameObjectWithTag skips inactive objects, so finding Blood here also proves it was
		// switched on at the player.
		Assert.Equal(player.transform.position, GameObject.FindGameObjectWithTag("Blood").transform.position);
		Assert.Equal(1.6f, player.hearthAudio.pitch, 4);
		Assert.Equal(new Color(1, 1, 1, 0.4f), noise.color);
		player.RedNoise();
		player.Damage(25);
		Engine.Frame(1);
		Assert.Equal(1.6f, player.hearthAudio.pitch, 4);
		Assert.Equal(new Color(1, 0, 0, 1), noise.color);
		player.NormalNoise();
		Engine.Frame(1);
		Assert.Equal(new Color(1, 1, 1, 0.8f), noise.color);
		player.Damage(25);
		// This fourth hit takes health from 25 to 0.
		Assert.False(player.hearthAudio.isPlaying);
		Assert.True(ui.gameOverPanel.gameObject.active);
		Assert.DoesNotContain(ui.stars, s => s.active);
	}

	[Fact]
	public void GrenadesExplodeAndTheBlastKillsAndHurtsWithinItsRadius() {
		var player = Program.Level();
		var near = Program.Zombie(new Vector3(4, 0, 0));
		var far = Program.Zombie(new Vector3(0, 0, -6));
		// A 90 degree turn about y, which maps forward (0,0,1) to (1,0,0), so the expected
		// velocity is 20 along x plus 5 upward.
		var turn = new Quaternion(0, 0.70710677f, 0, 0.70710677f);
		var timed = Object.Instantiate(Program.grenade, new Vector3(50, 0, 0), turn);
		var hitting = Object.Instantiate(Program.grenade, new Vector3(1, 0, 0), turn);
		Engine.Frame(1);
		var v = timed.GetComponent<Rigidbody>().velocity;
		Assert.Equal(20, v.x, 3);
		Assert.Equal(5, v.y, 3);
		timed.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject() });
		hitting.SendMessage("OnCollisionEnter", new Collision { gameObject = near });
		var explosion = Object.FindObjectOfType<Explosion>().gameObject;
		// The blast sits at the grenade's (1,0,0), not at the zombie's (4,0,0).
		Assert.Equal(new Vector3(1, 0, 0), explosion.transform.position);
		// Two blasts at once: the enemy dies once.
		Object.Instantiate(explosion, new Vector3(), turn);
		// Near is 3 and 4 from the two blasts, and far is about 6.1 and 6. Status ignores hits
		// once health is 0 or below, and Destroy waits for the end of this Frame, so a second
		// blast adds no second kill.
		Engine.Frame(1);
		Assert.False(hitting);
		Assert.False(near);
		Assert.Equal(100, far.GetComponent<Status>().health);
		Assert.Equal("1", player.GetComponent<KillCounter>().killCount.text);
		Assert.Equal(60, player.GetComponent<PlayerDamage>().health);
		Engine.Frame(1);
		Assert.False(timed);
		Assert.True(explosion);
		Engine.Frame(1);
		Assert.False(explosion);
	}

	[Fact]
	public void KillMissionAtLevelThreeOpensItsPortalAndCompletesOnce() {
		MApplication.CurrentLevel = 3;
		var counter = Program.Level().GetComponent<KillCounter>();
		// Level 3 is expected to open the third portal.
		var portal = counter.portals[2];
		Engine.Frame(1);
		Assert.Equal("KILL 20 ZOMBI", counter.missionCenter.text);
		Engine.Frame(2);
		Assert.Equal("", counter.missionCenter.text);
		counter.EnemyDead(19);
		Engine.Frame(1);
		Assert.False(portal.active);
		counter.EnemyDead(1);
		Engine.Frame(1);
		Assert.Equal("20", counter.killCount.text);
		Assert.True(portal.active);
		Assert.Equal("FIND PORTAL", counter.mission.text);
		Assert.Equal("FIND PORTAL", counter.missionCenter.text);
		Engine.Frame(2);
		Assert.Equal("", counter.missionCenter.text);
		// Read first, because PlayerPrefs keeps coins from earlier tests.
		float coins = PlayerPrefs.GetFloat("coins");
		// Entering twice must still pay 50 coins only once.
		for(int i = 0; i < 2; i++) {
			counter.gameObject.SendMessage("OnTriggerEnter", portal.GetComponent<Collider>());
		}
		Assert.Equal(coins + 50, PlayerPrefs.GetFloat("coins"));
		Assert.False(counter.hearthsound.isPlaying);
		var ui = Object.FindObjectOfType<UIGame>();
		Assert.True(ui.completePanel.gameObject.active);
		Assert.All(ui.stars, s => Assert.True(s.active));
	}
}
