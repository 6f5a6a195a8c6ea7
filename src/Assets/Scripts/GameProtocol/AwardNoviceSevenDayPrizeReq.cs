/*
 * Request 121161 with one byte field, awardDay, so only 0–255 fit.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121161, encrypt = true, autoRetry = false, waitResponse = true)]
public class AwardNoviceSevenDayPrizeReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public byte awardDay;

}
