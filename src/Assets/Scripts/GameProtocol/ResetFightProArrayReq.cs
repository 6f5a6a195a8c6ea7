/*
 * Request with code 121148, marked encrypted and not auto-retried, sending two lists as fields 21
 * and 22; its reply uses code 221148.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 121148, encrypt = true, autoRetry = false, waitResponse = true)]
public class ResetFightProArrayReq : RequestHead
{
	[JR_Field(fieldIndex = 21)]
	public List<PlayerArrayInfo> palyerArrayInfoList;

	[JR_Field(fieldIndex = 22)]
	public List<PropertyArrayPlant> propertyArrayPlantList;

}
