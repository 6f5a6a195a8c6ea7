/*
 * Request with code 122002, marked for automatic retry, sending one PlayerArrayInfo list as field
 * 23.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 122002, encrypt = true, autoRetry = true, waitResponse = true)]
public class ResetPlayerArrayReq : RequestHead
{
	[JR_Field(fieldIndex = 23)]
	public List<PlayerArrayInfo> playerArrayInfoList;

}
