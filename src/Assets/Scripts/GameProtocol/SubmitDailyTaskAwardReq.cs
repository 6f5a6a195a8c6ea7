/*
 * Auto-retried request with code 121033 that sends an integer taskId and a remainTasks string as
 * fields 20 and 21.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121033, encrypt = true, autoRetry = true, waitResponse = true)]
public class SubmitDailyTaskAwardReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public int taskId;

	[JR_Field(fieldIndex = 21)]
	public string remainTasks;

}
