/*
 * Response 225102 returning dstPlayerInfoId and a BalanceInfo list at indexes 20 and 21.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 225102, encrypt = true, autoRetry = false, waitResponse = true)]
public class ChatResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public int dstPlayerInfoId;

	[JR_Field(fieldIndex = 21)]
	public List<BalanceInfo> balanceInfoList;

}
