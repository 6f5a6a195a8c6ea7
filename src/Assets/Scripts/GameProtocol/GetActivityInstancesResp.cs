/*
 * Response listing ActivityInstancesTabInfo entries at field 20; its code shares its last five
 * digits with the request's code.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 222014, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetActivityInstancesResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public List<ActivityInstancesTabInfo> activityInstancesTabInfoList;

}
