/*
 * Request 121115 sending playerPlantId as a string and plantEvolutionId as an int.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121115, encrypt = true, autoRetry = false, waitResponse = true)]
public class EvolutionPlantReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public string playerPlantId;

	[JR_Field(fieldIndex = 21)]
	public int plantEvolutionId;

}
