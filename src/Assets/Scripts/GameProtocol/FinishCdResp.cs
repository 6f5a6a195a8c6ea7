/*
 * Response that returns a list of BalanceInfo at field 20 on top of the game header.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 221043, encrypt = true, autoRetry = false, waitResponse = true)]
public class FinishCdResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public List<BalanceInfo> balancess;

}
