/*
 * Paged rank reply with totalPage as a byte, myRank as a short, and the page's PlayerCaveRank
 * list, at fields 20 to 22.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 221304, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetCaveRankResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public byte totalPage;

	[JR_Field(fieldIndex = 21)]
	public short myRank;

	[JR_Field(fieldIndex = 22)]
	public List<PlayerCaveRank> playerCaveRankList;

}
