using UnityEngine;

using UnityEngine.UI;

public class KillCounter : MonoBehaviour {

	public int killedEnemy;

	public Text killCount;

	private float TimerDown = 3;
	private float TimerDown1 = 3;

	public int needKill;
	UIGame uIgame;

	public Text mission;
	public Text missionCenter;

	float coins;

	bool flag;
	bool flag1;

	public GameObject[] portals;
	int index;
	int index1;

	public AudioSource hearthsound;

	void Start () {

		// Level 1 needs 10 kills; level 3 needs 20.
		needKill = 5 + MApplication.CurrentLevel * 5;

		uIgame = FindObjectOfType<UIGame>();

		mission.text = "KILL " + needKill + " ZOMBI";
		missionCenter.text =  "KILL " + needKill + " ZOMBI";

		flag = true;
		flag1 = true;


		// Picks one portal per level, cycling; with 3 portals, level 4 uses portal 0 again. It is
		// hidden now and shown once kills reach needKill.
		int limit = (MApplication.CurrentLevel - 1) % portals.Length;
		index1 = limit;
		Debug.Log(limit);

		portals[limit].active = false;
	}

	public void EnemyDead(int count) {
		killedEnemy += count;
		killCount.text = killedEnemy.ToString();
	}

	void Update () {

		if(killedEnemy >= needKill) {
			portals[index1].active = true;
			mission.text = "FIND PORTAL";
			missionCenter.text = "FIND PORTAL";
			if(TimerDown1 > 0) {
				TimerDown1 -= Time.deltaTime;
			}
			if(TimerDown1 < 0) {
				TimerDown1 = 0;
			}
			// The centre text clears 3 seconds after the goal is reached.
			if (TimerDown1 == 0) {
				missionCenter.text = "";
			}
		}

		if(TimerDown > 0) {
			TimerDown -= Time.deltaTime;
		}
		if(TimerDown < 0) {
			TimerDown = 0;
		}
		
		// Clears the opening mission text once, 3 seconds in.
		if (TimerDown == 0 && flag1) {
			missionCenter.text = "";
			flag1 = false;
		}
	}

	void OnTriggerEnter(Collider col) {
		// flag limits the 50-coin reward and completion to the first portal contact.
		if(col.gameObject.tag.Equals("Portal") && flag) {
			coins = PlayerPrefs.GetFloat("coins");
			coins += 50;
			PlayerPrefs.SetFloat("coins", coins);
			hearthsound.Stop();
			uIgame.Complete(true, 3);
			flag = false;
		}
	}

}
