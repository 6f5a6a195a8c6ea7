/*
 * Response listing ChargeInfo entries at field 20 on top of the game header.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 221608, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetChargeListResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public List<ChargeInfo> chargeList;

}
