/*
 * Sizes the tip background to the name, 60 plus 13 per character, so a 4-character name gives
 * width 112. It then shrinks the whole tip to 0.7 of its current scale on each call.
 */
using UnityEngine;

public class BuildingTip : MonoBehaviour {
	public UILabel UI_BuildingName;
	public UISprite UI_BgSprite;

	public void setBuildingTip(string name) {
		Vector3 tmp = UI_BgSprite.gameObject.transform.localScale;
		tmp.x = 60 + 13 * name.Length;
		UI_BgSprite.gameObject.transform.localScale = tmp;
		UI_BuildingName.text = name;
		gameObject.transform.localScale = gameObject.transform.localScale * 0.7f;
	}
}
