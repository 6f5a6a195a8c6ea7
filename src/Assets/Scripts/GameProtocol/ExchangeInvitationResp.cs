/*
 * Reply whose code shares its last five digits with ExchangeInvitationReq, returning a GoodsInfo
 * list at field 20.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 221610, encrypt = true, autoRetry = false, waitResponse = true)]
public class ExchangeInvitationResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public List<GoodsInfo> goodsInfoList;

}
