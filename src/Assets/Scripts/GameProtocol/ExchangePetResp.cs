/*
 * Response returning one BalanceInfo at field 20, its code matching ExchangePetReq's last digits.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 221131, encrypt = true, autoRetry = false, waitResponse = true)]
public class ExchangePetResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public BalanceInfo balanceInfo;

}
