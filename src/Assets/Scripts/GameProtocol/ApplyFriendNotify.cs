/*
 * Notify 320103 with no base head and waitResponse false, carrying one StrangePlayerInfo.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 320103, encrypt = true, autoRetry = false, waitResponse = false)]
public class ApplyFriendNotify
{
	[JR_Field(fieldIndex = 20)]
	public StrangePlayerInfo strangePlayerInfo;

}
