/*
 * Request 100099 built on JR_BaseRequestHead. It sends the third-party user id, session id and
 * security key as strings, loginSource as a byte, gameId as a short, and a JR_TerminalInfo; its
 * reply is 200099.
 */
using TaltaNex.Network;
using TaltaNex.Beans;

[JR_Message(messageCode = 100099, encrypt = true, autoRetry = false, waitResponse = true)]
public class ExchangeAppTokenReq : JR_BaseRequestHead
{
	[JR_Field(fieldIndex = 20)]
	public string thirdUserId;

	[JR_Field(fieldIndex = 21)]
	public string thirdSessionId;

	[JR_Field(fieldIndex = 22)]
	public byte loginSource;

	[JR_Field(fieldIndex = 23)]
	public string thirdSecurityKey;

	[JR_Field(fieldIndex = 24)]
	public short gameId;

	[JR_Field(fieldIndex = 25)]
	public JR_TerminalInfo terminalInfo;

}
