/*
 * Request that sends one channelId string at field 20.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121143, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetChannelChargeListReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public string channelId;

}
