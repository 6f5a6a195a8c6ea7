/*
 * Request 121602 naming a plant by plantId; its reply is 221602.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121602, encrypt = true, autoRetry = false, waitResponse = true)]
public class CollectPlantsReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public int plantId;

}
