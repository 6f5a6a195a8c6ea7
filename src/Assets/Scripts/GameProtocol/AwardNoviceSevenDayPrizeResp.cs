/*
 * Response 221161 carrying a list of BalanceInfo rather than a single one.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 221161, encrypt = true, autoRetry = false, waitResponse = true)]
public class AwardNoviceSevenDayPrizeResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public List<BalanceInfo> balanceInfoList;

}
