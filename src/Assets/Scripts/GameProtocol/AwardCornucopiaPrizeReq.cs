/*
 * Request 121164 sending cornucopiaId and awardDay; awardDay is a byte, so it holds only 0–255.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121164, encrypt = true, autoRetry = false, waitResponse = true)]
public class AwardCornucopiaPrizeReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public int cornucopiaId;

	[JR_Field(fieldIndex = 21)]
	public byte awardDay;

}
