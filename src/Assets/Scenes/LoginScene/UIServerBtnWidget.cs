/*
 * Server-list button that shows a server name and status sprite and keeps its zone id for
 * getZoneId callers.
 */
using UnityEngine;

public class UIServerBtnWidget : MonoBehaviour {

	public UILabel UI_ServerName;
	public UISprite UI_status;
	
	private int m_zoneId;

	public void setServerInfo(int zoneId, string name, int status) {

		UI_ServerName.text = name;
		if (status == 1)
		{
			UI_status.spriteName = "Server_Statics_1";
		}else if (status == 2)
		{
			UI_status.spriteName = "Server_Statics_2";
		}else
		{
			// Any status other than 1 or 2 hides the icon instead of picking a sprite.
			UI_status.gameObject.SetActive(false);
		}

		m_zoneId = zoneId;
	}

	public int getZoneId() {
		return m_zoneId;
	}

}
