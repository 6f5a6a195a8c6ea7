/*
 * Response that returns a single nickName string at field 20.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 221609, encrypt = true, autoRetry = false, waitResponse = true)]
public class GenNickNameResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public string nickName;

}
