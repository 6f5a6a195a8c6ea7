/*
 * One player entry with id, nickname, zone id and zone name, head icon, level, billingMoney and
 * diamond totals, and VIP level, indexed 0 to 8.
 */
using TaltaNex.Network;

public class MergePlayer
{
	[JR_Field(fieldIndex = 0)]
	public int playerInfoId;
	[JR_Field(fieldIndex = 1)]
	public string nickName;
	[JR_Field(fieldIndex = 2)]
	public int zoneId;
	[JR_Field(fieldIndex = 3)]
	public string zoneName;
	[JR_Field(fieldIndex = 4)]
	public short headIcon;
	[JR_Field(fieldIndex = 5)]
	public short playerLevel;
	[JR_Field(fieldIndex = 6)]
	public int billingMoney;
	[JR_Field(fieldIndex = 7)]
	public int diamond;
	[JR_Field(fieldIndex = 8)]
	public short vipLevel;
}
