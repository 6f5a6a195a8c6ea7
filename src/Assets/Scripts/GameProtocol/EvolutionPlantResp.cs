/*
 * Response 221115 carrying a PlayerPlantDetailInfo and two BalanceInfo fields, nbBbalanceInfo and
 * diamondBalanceInfo, at indexes 20–22.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 221115, encrypt = true, autoRetry = false, waitResponse = true)]
public class EvolutionPlantResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public PlayerPlantDetailInfo playerPlantInfo;

	[JR_Field(fieldIndex = 21)]
	public BalanceInfo nbBbalanceInfo;

	[JR_Field(fieldIndex = 22)]
	public BalanceInfo diamondBalanceInfo;

}
