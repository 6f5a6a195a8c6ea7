/*
 * Reply with code 221134 that returns a BalanceInfo, the updated PlayerPlantDetailInfo, a byte
 * strengthenType and an integer detalExp, as fields 20 to 23.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 221134, encrypt = true, autoRetry = false, waitResponse = true)]
public class StrengthenPlantResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public BalanceInfo balanceInfo;

	[JR_Field(fieldIndex = 21)]
	public PlayerPlantDetailInfo playerPlantDetailInfo;

	[JR_Field(fieldIndex = 22)]
	public byte strengthenType;

	[JR_Field(fieldIndex = 23)]
	public int detalExp;
}
