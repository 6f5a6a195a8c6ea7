/*
 * Swaps the sound button sprite between two names depending on whether sound is muted.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour {
	public UISprite UI_SoundIcon;

	public void showSoundStatus(bool mute) {
		if (mute) {
			UI_SoundIcon.spriteName = "Mainmenu_Button_13_2";
		} else {
			UI_SoundIcon.spriteName = "Mainmenu_Button_13_1";
		}
	}
}
