/*
 * Request 127002 sending matchId as a string and a PlayerArrayInfo list under the name
 * palyerArrayInfoList.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 127002, encrypt = true, autoRetry = false, waitResponse = true)]
public class EnrollMatchReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public string matchId;

	[JR_Field(fieldIndex = 21)]
	public List<PlayerArrayInfo> palyerArrayInfoList;

}
