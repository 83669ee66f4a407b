/*
 * Drains a flashlight's range while it is on and shows the remaining range on a slider. Picking up
 * a Battery object restores the range to 30, and FlashChange switches the light on or off.
 */
using UnityEngine;

using UnityEngine.UI;

public class Flashlight : MonoBehaviour {

	public Light flashlight;
	/// <summary>
	/// One-second countdown; it advances only while the light is on, so the drain pauses when it is
	/// off.
	/// </summary>
	private float TimerDown = 1f;

	bool flagFlash;
	public Slider chargeSlider;

	// Use this for initialization
	void Start () {
		flagFlash = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(flagFlash) {
			flashlight.gameObject.active = true;
		
			if(TimerDown > 0) {
				TimerDown -= Time.deltaTime;
			}
			if(TimerDown < 0) {
				TimerDown = 0;
			}

			if(TimerDown == 0) {
				// At 0.2 per second, a full range of 30 lasts 150 seconds of on time.
				flashlight.range -= 0.2f;
				TimerDown = 1f;
			}
		} else {
			flashlight.gameObject.active = false;
		}
		// The slider tracks the range every frame, whether the light is on or off.
		chargeSlider.value = flashlight.range;
	}

	void OnTriggerEnter(Collider col) {
		if(col.gameObject.tag.Equals("Battery")) {
			flashlight.range = 30;
			Destroy(col.gameObject);
		}
	}

	public void FlashChange() {
		if(flagFlash) {
			flagFlash = false;
		} else {
			flagFlash = true;
		}
	}

}
