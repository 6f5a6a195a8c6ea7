/*
 * Reply with code 221112 that has two BalanceInfo fields, 21 and 22, and the second is named for
 * diamonds.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 221112, encrypt = true, autoRetry = false, waitResponse = true)]
public class UpgradeSkillResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 21)]
	public BalanceInfo balanceInfo;

	[JR_Field(fieldIndex = 22)]
	public BalanceInfo diamondBalanceInfo;

}
