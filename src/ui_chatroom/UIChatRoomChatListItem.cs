/*
 * Sets a chat line's text and makes it clickable. The first call adds a collider sized to the
 * widget bounds (extents doubled) and a message that calls ChatRoomChatListItemClick on parent;
 * later calls leave both unchanged.
 */
using UnityEngine;

public class UIChatRoomChatListItem : MonoBehaviour {
	public UILabel m_content;

	public void SetInfo(string content, GameObject parent) {
		m_content.text = content;
		BoxCollider bc = this.gameObject.GetComponent<BoxCollider>();
		if(bc == null)
		{
			bc = this.gameObject.AddComponent<BoxCollider>();

			Bounds bd = NGUIMath.CalculateRelativeWidgetBounds(this.transform);
			bc.center =bd.center;
			bc.size = bd.extents*2;
		}
		UIButtonMessage ubm = this.gameObject.GetComponent<UIButtonMessage>();
		if(ubm == null)
		{
			ubm = this.gameObject.AddComponent<UIButtonMessage>();
			ubm.target = parent;

			ubm.functionName = "ChatRoomChatListItemClick";
		}
	}
}
