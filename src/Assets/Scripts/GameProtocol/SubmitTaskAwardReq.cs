/*
 * Request with code 121031 that sends an integer taskId and a byte taskType.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121031, encrypt = true, autoRetry = false, waitResponse = true)]
public class SubmitTaskAwardReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public int taskId;

	[JR_Field(fieldIndex = 21)]
	public byte taskType;

}
