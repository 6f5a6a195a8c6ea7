/*
 * Sets the text of one system-message row.
 */
using UnityEngine;

public class UIScrollMsgItem : MonoBehaviour {
	public UILabel m_content;
	public void SetInfo(string content)
	{
		m_content.text = content;
	}
}
