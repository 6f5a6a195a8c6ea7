/*
 * Encrypted request carrying one invitation code string at field 20.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121610, encrypt = true, autoRetry = false, waitResponse = true)]
public class ExchangeInvitationReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public string invitationCode;

}
