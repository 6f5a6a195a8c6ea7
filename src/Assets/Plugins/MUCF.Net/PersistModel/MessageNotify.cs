/*
 * Links a source and a destination user id with a msgCount, plus two int fields named reserved1
 * and reserved2.
 */
using TaltaNex.Network;

public class MessageNotify
{
	[JR_Field(fieldIndex = 1)]
	public int srcUserId;
	[JR_Field(fieldIndex = 2)]
	public int dstUserId;
	[JR_Field(fieldIndex = 3)]
	public int msgCount;
	[JR_Field(fieldIndex = 4)]
	public int reserved1;
	[JR_Field(fieldIndex = 5)]
	public int reserved2;
}
