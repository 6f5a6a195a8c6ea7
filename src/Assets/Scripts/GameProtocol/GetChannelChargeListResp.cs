/*
 * Response listing ChannelChargeInfo entries at field 20; it pairs with GetChannelChargeListReq's
 * code.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 221143, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetChannelChargeListResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public List<ChannelChargeInfo> chargeList;

}
