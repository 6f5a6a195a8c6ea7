/*
 * Request with code 121111 that sends one integer skillId as field 21.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121111, encrypt = true, autoRetry = false, waitResponse = true)]
public class SkillStudyReq : RequestHead
{
	[JR_Field(fieldIndex = 21)]
	public int skillId;

}
