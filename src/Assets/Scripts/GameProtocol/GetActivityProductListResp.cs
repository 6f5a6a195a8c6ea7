/*
 * Response listing ProductActivity entries at field 20 on top of the game header.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 221167, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetActivityProductListResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public List<ProductActivity> productActivityList;

}
