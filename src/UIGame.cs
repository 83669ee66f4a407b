/*
 * Shows health on the slider; Complete lights the first count stars, hides the rest, then opens
 * the complete or game-over panel.
 */
using UnityEngine;

using UnityEngine.UI;

public class UIGame : MonoBehaviour {

	public Slider hpSlider;

	public MenuPanelManager menuManager;
	public Animator completePanel;
	public Animator gameOverPanel;

	public GameObject[] stars;

	public void SetHP(int hp) {
		hpSlider.value = hp;
	}

	public void Complete(bool win, int count) {
		for(int i = 0; i < stars.Length; i++) {
			stars[i].active = i < count;
		}
		menuManager.OpenPanel(win ? completePanel : gameOverPanel);
	}
}
