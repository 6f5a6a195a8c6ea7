/*
 * Response describing an activity egg: a status byte, an EggBasicInfo, activityTime text, a long
 * leftTime and a starPlantId. These sit at fields 20 to 24, in that order.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 228001, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetActivityEggResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public byte status;

	[JR_Field(fieldIndex = 21)]
	public EggBasicInfo eggInfo;

	[JR_Field(fieldIndex = 22)]
	public string activityTime;

	[JR_Field(fieldIndex = 23)]
	public long leftTime;

	[JR_Field(fieldIndex = 24)]
	public int starPlantId;

}
