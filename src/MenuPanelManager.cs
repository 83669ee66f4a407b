/*
 * Keeps one panel open: opening another hides the last one opened.
 */
using UnityEngine;

public class MenuPanelManager : MonoBehaviour {

	Animator open;

	public void OpenPanel(Animator anim) {
		if(open) {
			open.gameObject.active = false;
		}
		anim.gameObject.active = true;
		open = anim;
	}
}
