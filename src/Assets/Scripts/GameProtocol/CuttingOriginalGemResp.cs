/*
 * Response 221154 built on ResponseGameHead with five fields at indexes 20–24: originalGemType as
 * a byte, a PlayerCuttingFreeTimes, one GemstoneInfo, a PlayerGemstoneDetailInfo list and a
 * BalanceInfo list.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 221154, encrypt = true, autoRetry = false, waitResponse = true)]
public class CuttingOriginalGemResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public byte originalGemType;

	[JR_Field(fieldIndex = 21)]
	public PlayerCuttingFreeTimes playerCuttingFreeTimes;

	[JR_Field(fieldIndex = 22)]
	public GemstoneInfo gemstoneInfo;

	[JR_Field(fieldIndex = 23)]
	public List<PlayerGemstoneDetailInfo> playerGemstoneDetailInfoList;

	[JR_Field(fieldIndex = 24)]
	public List<BalanceInfo> balanceInfoList;

}
