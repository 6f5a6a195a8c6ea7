/*
 * Reply with one StrangePlayerInfo that extends JR_BaseResponseHead directly, so it has none of
 * ResponseGameHead's fields 12 to 15.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 220102, encrypt = true, autoRetry = false, waitResponse = true)]
public class FindFriendResp : JR_BaseResponseHead
{
	[JR_Field(fieldIndex = 20)]
	public StrangePlayerInfo strangePlayerInfo;

}
