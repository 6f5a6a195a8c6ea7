/*
 * One friend list row with id, nickname, head icon, gender, level, VIP level and an online byte,
 * plus lastLogin held as an int and a rewardNum count, indexed 20 to 28.
 */
using TaltaNex.Network;

public class FriendInfo
{
	[JR_Field(fieldIndex = 20)]
	public int playerInfoId;
	[JR_Field(fieldIndex = 21)]
	public string nickName;
	[JR_Field(fieldIndex = 22)]
	public short headIcon;
	[JR_Field(fieldIndex = 23)]
	public byte gender;
	[JR_Field(fieldIndex = 24)]
	public short playerLevel;
	[JR_Field(fieldIndex = 25)]
	public short vipLevel;
	[JR_Field(fieldIndex = 26)]
	public byte isOnline;
	[JR_Field(fieldIndex = 27)]
	public int lastLogin;
	[JR_Field(fieldIndex = 28)]
	public int rewardNum;
}
