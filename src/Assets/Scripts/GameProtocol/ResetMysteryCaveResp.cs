/*
 * Reply with code 221302 that returns a PlayerMysteryCaveInfo and a BalanceInfo as fields 21 and
 * 22.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 221302, encrypt = true, autoRetry = false, waitResponse = true)]
public class ResetMysteryCaveResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 21)]
	public PlayerMysteryCaveInfo playerMysteryCaveInfo;

	[JR_Field(fieldIndex = 22)]
	public BalanceInfo balanceInfo;

}
