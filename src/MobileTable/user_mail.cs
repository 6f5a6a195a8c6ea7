/// <summary>
/// Stored mail row filled by MailData.AddMail, with read starting as USER_MAIL_UNREAD.
/// </summary>
public class user_mail
{
	public int mail_id;

	public int user_id;

	public string title;

	public int senderId;

	public string sendername;

	public string content;

	public string sendTime;

	public int read;
}
