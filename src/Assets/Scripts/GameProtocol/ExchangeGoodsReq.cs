/*
 * Request 121106 sending exchangeId and exchangeNum as two ints at indexes 20 and 21.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121106, encrypt = true, autoRetry = false, waitResponse = true)]
public class ExchangeGoodsReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public int exchangeId;

	[JR_Field(fieldIndex = 21)]
	public int exchangeNum;

}
