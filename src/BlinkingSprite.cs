/*
 * Makes one sprite blink while a public counter is below 3, and opens panels through
 * MenuPanelManager based on that. Every 0.5 seconds the counter rises toward 5 and, while under 3,
 * the sprite at index is toggled. Each frame the empty panel is opened while blinking; afterwards
 * the UI panel opens once if onceFlag is set.
 */
using UnityEngine;

public class BlinkingSprite : MonoBehaviour {
	private float TimerDown = 0.5f;
	private bool blinkFlag;

	public GameObject[] sprites;
	public int count;

	public GameObject UI;
	public GameObject menuManager;

	public GameObject emptyPanel;

	public bool onceFlag;
	public int index;

	// Use this for initialization
	void Awake() {
		// Starting at 7 means no blinking until another script lowers count. For example, count =
		// 0 gives two toggles, at 1 and 2, before it stops at 5.
		count = 7;
	}
	
	// Update is called once per frame
	void Update () {

		if(TimerDown > 0) {
			TimerDown -= Time.deltaTime;
		}
		if(TimerDown < 0) {
			TimerDown = 0;
		}
		
		
		if(TimerDown == 0) {

			if(count < 5) {
				count ++;
			}
			if (count < 3) {
				blinkFlag = true;
				if(sprites[index].active) {
					sprites[index].active = false;
				} else {
					sprites[index].active = true;
				}
				// The timer restarts only while blinking; otherwise it stays at 0, so count climbs
				// by one per frame.
				TimerDown = 0.5f;
			} else {
				blinkFlag = false;
			}
		}

		if(blinkFlag) {
			menuManager.GetComponent<MenuPanelManager>().OpenPanel(emptyPanel.GetComponent<Animator>());
		} else 
		 if (onceFlag) {
			menuManager.GetComponent<MenuPanelManager>().OpenPanel(UI.GetComponent<Animator>());
			onceFlag = false;
		}
	}
}
