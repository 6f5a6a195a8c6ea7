/*
 * Lazily created singleton that turns server MailInfo entries into user_mail rows in
 * PersistenceUserData, and reads, marks and deletes those rows there. Each change calls
 * OnDataChange from AutoUpdateBase after the store update.
 */
using System.Collections.Generic;

//邮件数据，邮件存在玩家数据库的user_mail表
public class MailData : AutoUpdateBase
{
	private static MailData m_instance = null;

	public static MailData GetInstance()
	{
		if (m_instance == null)
		{
			m_instance = new MailData();
		}
		return m_instance;
	}

	//服务器拉取到的新邮件存入数据库
	public void AddMail(List<MailInfo> mailList, int playerId)
	{
		// A null or empty list returns before OnDataChange, so no change is signalled.
		if (mailList == null || mailList.Count == 0)
		{
			return;
		}
		foreach (MailInfo info in mailList)
		{
			user_mail mail = new user_mail();
			mail.user_id = playerId;
			mail.title = info.title;
			mail.senderId = info.senderId;
			mail.sendername = info.nickname;
			mail.content = info.content;
			mail.sendTime = info.sendTime;
			// Every new row starts unread, and mail_id is not assigned here.
			mail.read = DataConfig.USER_MAIL_UNREAD;
			PersistenceUserData.GetInstance().AddMail(mail);
		}
		OnDataChange();
	}

	public List<user_mail> GetMailList(int playerId)
	{
		return PersistenceUserData.GetInstance().GetMailListByPlayerId(playerId);
	}

	public void SetMailRead(int mailId)
	{
		PersistenceUserData.GetInstance().SetMailReaded(mailId);
		OnDataChange();
	}

	public void DelMail(int mailId)
	{
		PersistenceUserData.GetInstance().DeleteMail(mailId, UserData.GetInstance().GetPlayerInfoId());
		OnDataChange();
	}
}
