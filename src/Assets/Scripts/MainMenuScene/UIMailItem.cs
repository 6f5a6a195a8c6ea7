/*
 * One row of the mail list: a read or unread flag sprite, a title, a time and a delete button.
 */
using UnityEngine;

/// <summary>
/// 邮件列表的单个item
/// 包括邮件是否被阅读标志，邮件标题，邮件时间，邮件删除按钮
/// </summary>
public class UIMailItem : MonoBehaviour {

	public UISprite m_mailFlag;
	public UILabel m_title;
	public UILabel m_time;
	public UIButtonMessage m_delMessageTarget;
	public UISprite m_bg;

	public void SetMailItem(int isRead,string title,string time)
	{
		// Only the value 1 counts as read; any other value shows the unread sprite.
		if (isRead == 1)
		{
			m_mailFlag.spriteName = "Mail_Read";
		}
		else
		{
			m_mailFlag.spriteName = "Mail_Unread";
		}
		m_title.text = title;
		m_time.text = time;
	}

	/// <summary>
	/// 更改邮件为已读邮件
	/// 仅仅就是更改标记
	/// </summary>
	public void ChangeToRead()
	{
		// Changes only the sprite; the read value stored in the data is not touched here.
		m_mailFlag.spriteName = "Mail_Read";
	}
}
