/*
 * Names one NPC by id and position; PKInfo keeps a list of these.
 */
using TaltaNex.Network;

public class PkPostNPCLive
{
	[JR_Field(fieldIndex = 1)]
	public int npcId;
	[JR_Field(fieldIndex = 2)]
	public byte npcPos;
}
