/*
 * Response 221141 carrying a GoodsInfo list and one BalanceInfo, in a field whose name is the same
 * as its type.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 221141, encrypt = true, autoRetry = false, waitResponse = true)]
public class BatchOpenGiftPackageResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public List<GoodsInfo> goodsInfoList;

	[JR_Field(fieldIndex = 21)]
	public BalanceInfo BalanceInfo;

}
