/*
 * Request with code 121112 that sends one integer skillId as field 21.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121112, encrypt = true, autoRetry = false, waitResponse = true)]
public class UpgradeSkillReq : RequestHead
{
	[JR_Field(fieldIndex = 21)]
	public int skillId;

}
