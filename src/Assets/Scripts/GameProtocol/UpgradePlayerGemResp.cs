/*
 * Reply with code 221152 that returns a PlayerGemstoneDetailInfo as field 21.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 221152, encrypt = true, autoRetry = false, waitResponse = true)]
public class UpgradePlayerGemResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 21)]
	public PlayerGemstoneDetailInfo playerGemstoneDetailInfo;

}
