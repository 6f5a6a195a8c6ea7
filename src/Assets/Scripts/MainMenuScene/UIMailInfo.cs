/*
 * Fills the info area of the mail window. Start sets the fixed sender and title captions from
 * StringInfo. SetMailInfo writes the total and unread counts, each wrapped between a prefix string
 * and a suffix string, and passes the mail's sender, title and content to MailDetailInfo.
 * ShowBlankMailInfo clears all of these.
 */
using UnityEngine;

//邮件界面的信息区域
public class UIMailInfo : MonoBehaviour {

	public UILabel m_totalMailNum;
	public UILabel m_unReadMailNum;
	public MailDetailInfo m_detailInfo;
	public UILabel m_sender;
	public UILabel m_mailTitle;
	 void Start () {
		m_sender.text = StringInfo.getString(StringInfo.STR_MAIL_SENDER);
		m_mailTitle.text = StringInfo.getString(StringInfo.STR_MAIL_TITLE);
	}

	/// <summary>
	/// 设置邮件的信息
	/// </summary>
	/// <param name="totalMailNum">总邮件数</param>
	/// <param name="unReadMailNum">未读邮件数</param>
	/// <param name="mail">当前显示的邮件</param>
	public void SetMailInfo(string totalMailNum,string unReadMailNum,user_mail mail)
	{
		// The count is placed between two localized parts. For example, a total of "5" becomes the
		// first part, then "5", then the second part.
		m_totalMailNum.text = StringInfo.getString(StringInfo.STR_MAIL_TOTAL_NUM_1)+totalMailNum+StringInfo.getString(StringInfo.STR_MAIL_TOTAL_NUM_2);
		m_unReadMailNum.text = StringInfo.getString(StringInfo.STR_MAIL_UNREAD_NUM_1)+unReadMailNum+StringInfo.getString(StringInfo.STR_MAIL_UNREAD_NUM_2);
		// mail must be non-null here; ShowBlankMailInfo covers the case with no mail.
		m_detailInfo.SetMailDetailInfo(mail.sendername,mail.title,mail.content);
	}

	/// <summary>
	/// 当没有邮件时，清空信息区的内容
	/// </summary>
	public void ShowBlankMailInfo()
	{
		m_totalMailNum.text = string.Empty;
		m_unReadMailNum.text = string.Empty;
		// The detail area is cleared by passing empty sender, title and content.
		m_detailInfo.SetMailDetailInfo(string.Empty,string.Empty,string.Empty);
	}
}
