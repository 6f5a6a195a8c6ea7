/*
 * Auto-retried request with code 127006 sending a matchId string as field 20 and a PlayerArrayInfo
 * list as field 21.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 127006, encrypt = true, autoRetry = true, waitResponse = true)]
public class SetPlayerMatchArrayReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public string matchId;

	[JR_Field(fieldIndex = 21)]
	public List<PlayerArrayInfo> palyerArrayInfoList;

}
