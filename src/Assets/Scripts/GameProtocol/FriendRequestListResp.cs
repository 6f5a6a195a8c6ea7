/*
 * Reply listing StrangePlayerInfo entries at field 20, built on the base response head rather than
 * ResponseGameHead.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 220105, encrypt = true, autoRetry = false, waitResponse = true)]
public class FriendRequestListResp : JR_BaseResponseHead
{
	[JR_Field(fieldIndex = 20)]
	public List<StrangePlayerInfo> strangePlayerInfoList;

}
