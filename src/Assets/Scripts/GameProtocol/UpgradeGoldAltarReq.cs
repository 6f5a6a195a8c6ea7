/*
 * Request with code 121044 that sends two bytes, oreId and type, as fields 20 and 21.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121044, encrypt = true, autoRetry = false, waitResponse = true)]
public class UpgradeGoldAltarReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public byte oreId;

	[JR_Field(fieldIndex = 21)]
	public byte type;

}
