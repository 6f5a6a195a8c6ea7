/*
 * Response listing ActivitiesInfo entries at field 20, on top of the game header fields 12 to 15.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 221127, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetActivitiesInfoResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public List<ActivitiesInfo> activitiesInfoList;

}
