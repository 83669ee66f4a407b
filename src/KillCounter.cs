/*
 * Tracks zombie kills against a target that grows with the level and shows mission text. When the
 * target is reached it reveals that level's portal, and the first portal contact awards coins and
 * completes the level. Other scripts report kills through EnemyDead. Update handles the text
 * timing: the centered message is cleared 3 seconds after the start and 3 seconds after the portal
 * appears.
 */
using UnityEngine;

using UnityEngine.UI;

public class KillCounter : MonoBehaviour {

	public int killedEnemy;

	public Text killCount;

	private float TimerDown = 3;
	private float PortalTimerDown = 3;

	public int needKill;
	UIGame uigame;

	public Text mission;
	public Text missionCenter;

	float coins;

	bool rewardFlag;
	bool openingFlag;

	public GameObject[] portals;
	int portalIndex;

	public AudioSource hearthsound;

	void Start () {

		// Level 1 needs 10 kills and level 3 needs 20.
		needKill = 5 + MApplication.CurrentLevel * 5;

		uigame = FindObjectOfType<UIGame>();

		mission.text = "KILL " + needKill + " ZOMBI";
		missionCenter.text =  "KILL " + needKill + " ZOMBI";

		rewardFlag = true;
		openingFlag = true;


		// The portals are cycled by level. With 3 portals, level 4 uses index 0 again.
		portalIndex = (MApplication.CurrentLevel - 1) % portals.Length;
		Debug.Log(portalIndex);

		// The chosen portal stays hidden until enough kills are reached.
		portals[portalIndex].active = false;
	}

	public void EnemyDead(int count) {
		killedEnemy += count;
		killCount.text = killedEnemy.ToString();
	}

	void Update () {

		if(killedEnemy >= needKill) {
			// This check runs every frame once the target is met, so the portal and text are
			// reapplied each time.
			portals[portalIndex].active = true;
			mission.text = "FIND PORTAL";
			missionCenter.text = "FIND PORTAL";
			if(PortalTimerDown > 0) {
				PortalTimerDown -= Time.deltaTime;
			}
			if(PortalTimerDown < 0) {
				PortalTimerDown = 0;
			}
			if (PortalTimerDown == 0) {
				missionCenter.text = "";
			}
		}

		if(TimerDown > 0) {
			TimerDown -= Time.deltaTime;
		}
		if(TimerDown < 0) {
			TimerDown = 0;
		}
		
		if (TimerDown == 0 && openingFlag) {
			missionCenter.text = "";
			openingFlag = false;
		}
	}

	void OnTriggerEnter(Collider col) {
		// rewardFlag limits the 50-coin reward and completion to the first portal contact.
		if(col.gameObject.tag.Equals("Portal") && rewardFlag) {
			// The coin total is kept in PlayerPrefs as a float, so the 50 coins add to the total
			// saved across sessions.
			coins = PlayerPrefs.GetFloat("coins");
			coins += 50;
			PlayerPrefs.SetFloat("coins", coins);
			hearthsound.Stop();
			uigame.Complete(true, 3);
			rewardFlag = false;
		}
	}

}
