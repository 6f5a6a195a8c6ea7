/*
 * Request with code 127016, not auto-retried, sending a matchId string as field 21, then the
 * player array list and the property plant list as fields 22 and 23.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 127016, encrypt = true, autoRetry = false, waitResponse = true)]
public class SetPlayerMatchPropertyArrayReq : RequestHead
{
	[JR_Field(fieldIndex = 21)]
	public string matchId;

	[JR_Field(fieldIndex = 22)]
	public List<PlayerArrayInfo> palyerArrayInfoList;

	[JR_Field(fieldIndex = 23)]
	public List<PropertyArrayPlant> propertyArrayPlantList;

}
