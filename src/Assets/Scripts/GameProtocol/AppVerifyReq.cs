/*
 * Request 188402 built on JR_BaseRequestHead, not RequestHead. It sends userId, orderId, productId
 * and transactionId, plus a SimpleByte list at index 24; its reply is 288402.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 188402, encrypt = true, autoRetry = false, waitResponse = true)]
public class AppVerifyReq : JR_BaseRequestHead
{
	[JR_Field(fieldIndex = 20)]
	public int userId;

	[JR_Field(fieldIndex = 21)]
	public string orderId;

	[JR_Field(fieldIndex = 22)]
	public string productId;

	[JR_Field(fieldIndex = 23)]
	public string transactionId;

	[JR_Field(fieldIndex = 24)]
	public List<SimpleByte> appleVerifyList;

}
