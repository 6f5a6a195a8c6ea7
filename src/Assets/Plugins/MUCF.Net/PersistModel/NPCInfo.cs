/*
 * One NPC entry of the kind PKInfo lists for each side. It holds the owner player id, NPC id and
 * type, name, attack type, family, position byte, icon, max and default HP, level and default
 * anger. Its indices skip 26 and 30 to 34.
 */
using TaltaNex.Network;

public class NPCInfo
{
	[JR_Field(fieldIndex = 20)]
	public int playerInfoId;
	[JR_Field(fieldIndex = 21)]
	public int npcId;
	[JR_Field(fieldIndex = 22)]
	public byte npcType;
	[JR_Field(fieldIndex = 23)]
	public string npcName;
	[JR_Field(fieldIndex = 24)]
	public byte attackType;
	[JR_Field(fieldIndex = 25)]
	public byte family;
	[JR_Field(fieldIndex = 27)]
	public byte npcPos;
	[JR_Field(fieldIndex = 28)]
	public int npcIconId;
	[JR_Field(fieldIndex = 29)]
	public int maxHp;
	[JR_Field(fieldIndex = 35)]
	public short npcLevel;
	[JR_Field(fieldIndex = 36)]
	public short defaultAnger;
	[JR_Field(fieldIndex = 37)]
	public int defaultHp;
}
