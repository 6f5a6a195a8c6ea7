/*
 * Wraps a PlayerRankListInfo with an int honor integration score and a short rank.
 */
using TaltaNex.Network;

public class HonorIntegrationInfo
{
	[JR_Field(fieldIndex = 1)]
	public PlayerRankListInfo playerRankListInfo;
	[JR_Field(fieldIndex = 2)]
	public int honorIntegration;
	[JR_Field(fieldIndex = 3)]
	public short rank;
}
