/*
 * Pairs an NPC position byte with an advanceNum byte.
 */
using TaltaNex.Network;

public class PkAdvanceNumInfo
{
	[JR_Field(fieldIndex = 1)]
	public byte npcPos;
	[JR_Field(fieldIndex = 2)]
	public byte advanceNum;
}
