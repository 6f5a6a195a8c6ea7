/*
 * Request 121601 sending zoneId, nickname, gender as a byte, and headIcon and gameId as shorts, at
 * indexes 20–24.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121601, encrypt = true, autoRetry = false, waitResponse = true)]
public class CreateRoleReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public int zoneId;

	[JR_Field(fieldIndex = 21)]
	public string nickname;

	[JR_Field(fieldIndex = 22)]
	public byte gender;

	[JR_Field(fieldIndex = 23)]
	public short headIcon;

	[JR_Field(fieldIndex = 24)]
	public short gameId;

}
