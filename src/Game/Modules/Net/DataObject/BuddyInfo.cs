/*
 * Holds a user id and three strings for one buddy entry, tagged 1 to 4.
 */
using TaltaNex.Network;

public class BuddyInfo
{
	[JR_Field(fieldIndex=1)]
	public int UserId;
	[JR_Field(fieldIndex=2)]
	public string UserName;
	[JR_Field(fieldIndex=3)]
	public string UserIcon;
	[JR_Field(fieldIndex=4)]
	public string Signature;

	public BuddyInfo()
	{
	}
}
