/*
 * One payment order. It holds the app and third-party user ids and token, the order and app ids,
 * version, channel, product id and name, and unit and total price. It also holds the quantity,
 * money type, pay type, a Sign string, a description and a short zone id.
 */
using TaltaNex.Network;

public class PayInfo
{
	[JR_Field(fieldIndex = 1)]
	public string appUserId;
	//游戏平台用户标识
	[JR_Field(fieldIndex = 2)]
	public string thirdUserId;
	//游戏平台第三方用户登录TOKEN
	[JR_Field(fieldIndex = 3)]
	public string thirdUserToken;
	//游戏平台充值订单号
	[JR_Field(fieldIndex = 4)]
	public string appOrderId;
	//游戏平台游戏标识
	[JR_Field(fieldIndex = 5)]
	public string appId;
	/// <summary>
	/// A short number; the string appVersionDetail at index 7 sits next to it.
	/// </summary>
	[JR_Field(fieldIndex = 6)]
	public short appVersion;
	[JR_Field(fieldIndex = 7)]
	public string appVersionDetail;
	[JR_Field(fieldIndex = 8)]
	public string channelId;
	[JR_Field(fieldIndex = 9)]
	public int productId;
	[JR_Field(fieldIndex = 10)]
	public string productName;
	[JR_Field(fieldIndex = 11)]
	public int unitPrice;
	[JR_Field(fieldIndex = 12)]
	public int totalPrice;
	[JR_Field(fieldIndex = 13)]
	public int productQuantity;
	[JR_Field(fieldIndex = 14)]
	public short moneyType;
	[JR_Field(fieldIndex = 15)]
	public byte payType;
	[JR_Field(fieldIndex = 16)]
	public string Sign;
	[JR_Field(fieldIndex = 17)]
	public string payDesc;
	[JR_Field(fieldIndex = 18)]
	public short zoneId;
}
