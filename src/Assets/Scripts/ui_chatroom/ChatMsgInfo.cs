/*
 * Holds a chat entry's sender nickname and player id.
 */
using UnityEngine;

public class ChatMsgInfo : MonoBehaviour {
	public string m_nickName;
	public int playerId;
}
