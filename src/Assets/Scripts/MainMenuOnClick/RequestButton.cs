/*
 * Toggles the new-request badge, and does nothing if no badge sprite is assigned.
 */
using UnityEngine;

public class RequestButton : MonoBehaviour {
	public UISprite UI_NewRequestIcon;

	public void showNewRequest(bool show) {
		if (UI_NewRequestIcon != null) {
			UI_NewRequestIcon.gameObject.SetActive(show);
		}
	}
}
