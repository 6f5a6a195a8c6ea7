/*
 * Handles the popup shown when a chat row is clicked. The chat panels copy the row's nickname and
 * player id into this object's ChatMsgInfo before showing it.
 */
using UnityEngine;


public class UIPrivateTipPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void Hide(GameObject item)
	{
		gameObject.SetActive(false);
	}
	
	private void PrivateTalk(GameObject item)
	{
		gameObject.SetActive(false);
		GameObject obj = GameObject.Find("UIChatRoomLayer");
		if (obj != null)
		{
			UIChatRoomLayer layer = obj.GetComponent<UIChatRoomLayer>();
			if (layer != null)
			{
				// Switches the chat room to tab 2 and then hands the nickname to the private
				// panel. That hand-off is reached whenever the object named UIChatRoomLayer
				// exists.
				layer.m_parent.SelectItem(2);
				layer.m_parent.SetNewSelectItem(2);
			}
			ChatMsgInfo info = gameObject.GetComponent<ChatMsgInfo>();
			layer.m_UIPrivateChatPanel.DesiceNickName2(info.m_nickName);
		}
	}
	
	private void OnAddFriend(GameObject item)
	{
		ChatMsgInfo info = gameObject.GetComponent<ChatMsgInfo>();
		CommonApplyFriend.request_ApplyFriendReq(info.playerId, null, string.Empty);
		Debug.Log(info.playerId);
		gameObject.SetActive(false);
	}
}
