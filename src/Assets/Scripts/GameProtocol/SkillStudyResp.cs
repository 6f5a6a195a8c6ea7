/*
 * Reply with code 221111 that has two BalanceInfo fields, 20 and 21, and the second is named for
 * diamonds.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 221111, encrypt = true, autoRetry = false, waitResponse = true)]
public class SkillStudyResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public BalanceInfo balanceInfo;

	[JR_Field(fieldIndex = 21)]
	public BalanceInfo diamondBalanceInfo;

}
