/*
 * Request with code 121134 that names a target playerPlantId, a SimpleString list of consumed
 * plant ids and a byte payType.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 121134, encrypt = true, autoRetry = false, waitResponse = true)]
public class StrengthenPlantReq : RequestHead
{
	[JR_Field(fieldIndex = 21)]
	public string playerPlantId;

	[JR_Field(fieldIndex = 22)]
	public List<SimpleString> consumePlantIds;

	[JR_Field(fieldIndex = 23)]
	public byte payType;

}
