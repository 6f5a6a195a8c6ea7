/*
 * One mail with id, title, sender id and nickname, content, and the send time kept as a string.
 */
using TaltaNex.Network;

public class MailInfo
{
	[JR_Field(fieldIndex = 1)]
	public int mailId;
	[JR_Field(fieldIndex = 2)]
	public string title;
	[JR_Field(fieldIndex = 3)]
	public int senderId;
	[JR_Field(fieldIndex = 4)]
	public string nickname;
	[JR_Field(fieldIndex = 5)]
	public string content;
	[JR_Field(fieldIndex = 6)]
	public string sendTime;
}
