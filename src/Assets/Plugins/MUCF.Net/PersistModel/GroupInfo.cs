/*
 * Pairs an int group id with its name string.
 */
using TaltaNex.Network;

public class GroupInfo
{
	[JR_Field(fieldIndex = 1)]
	public int GroupId;
	[JR_Field(fieldIndex = 2)]
	public string GroupName;
}
