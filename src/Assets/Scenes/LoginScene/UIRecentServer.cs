/*
 * Shows one recent-server entry as either selected or unselected by toggling two child objects;
 * only the selected state sets the name and status sprite, so the unselected state leaves them as
 * they were.
 */
using UnityEngine;

public class UIRecentServer : MonoBehaviour {

	public UILabel m_serverName;
	public GameObject m_select;
	public GameObject m_notSelect;
	public UISprite m_status;

	public void setServerInfo(int zoneId, string serverName, bool isSelect, int status) {
		if (isSelect) {
			m_select.SetActive(true);
			m_notSelect.SetActive(false);
			m_serverName.text = serverName;
			// Status 1 or 2 picks a sprite; any other value hides the status icon.
			if (status == 1)
			{
				m_status.gameObject.SetActive(true);
				m_status.spriteName = "Server_Statics_1";
			}else if (status == 2)
			{
				m_status.gameObject.SetActive(true);
				m_status.spriteName = "Server_Statics_2";
			}else
			{
				m_status.gameObject.SetActive(false);
			}
		} else {
			m_select.SetActive(false);
			m_notSelect.SetActive(true);
		}
	}
}
