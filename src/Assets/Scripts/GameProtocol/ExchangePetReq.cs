/*
 * Request with two ints, plantId at field 20 and plantNum at field 21, after the id and token
 * header.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121131, encrypt = true, autoRetry = false, waitResponse = true)]
public class ExchangePetReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public int plantId;

	[JR_Field(fieldIndex = 21)]
	public int plantNum;

}
