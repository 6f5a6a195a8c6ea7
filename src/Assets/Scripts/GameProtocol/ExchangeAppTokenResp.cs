/*
 * Response 200099 built on JR_BaseResponseHead, returning joyId, appToken and a ReservedParameter
 * list at indexes 20–22.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 200099, encrypt = true, autoRetry = false, waitResponse = true)]
public class ExchangeAppTokenResp : JR_BaseResponseHead
{
	[JR_Field(fieldIndex = 20)]
	public int joyId;

	[JR_Field(fieldIndex = 21)]
	public string appToken;

	[JR_Field(fieldIndex = 22)]
	public List<ReservedParameter> reservedParaList;

}
