/*
 * Reply with code 221103 that carries one BalanceInfo, declared as field 22.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 221103, encrypt = true, autoRetry = false, waitResponse = true)]
public class UnlockGridResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 22)]
	public BalanceInfo balanceInfo;

}
