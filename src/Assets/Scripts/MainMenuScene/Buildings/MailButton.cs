/*
 * Toggles the new-mail badge, skipped if no badge sprite is assigned.
 */
using UnityEngine;

public class MailButton : MonoBehaviour {
	public UISprite UI_NewMailIcon;
	
	public void showNewMail(bool show) {
		if (UI_NewMailIcon != null) {
			UI_NewMailIcon.gameObject.SetActive(show);
		}
	}
}
