/// <summary>
/// Stored announcement row that AnnouncementData fills, and whose popup it compares with
/// USER_NOTICE_POP.
/// </summary>
public class const_user_announcement
{
	public int id;

	public string time;

	public string content;

	public int popup;

	public int type;
}
