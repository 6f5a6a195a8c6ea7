/*
 * Request 128002 with one field, activityId at index 20; it is answered by 228002.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 128002, encrypt = true, autoRetry = false, waitResponse = true)]
public class ActivityEggLotteryReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public int activityId;

}
