/*
 * Request 121132 sending playerPlantId as a string, with skillId and replacedSkillId as ints.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121132, encrypt = true, autoRetry = false, waitResponse = true)]
public class EquipSkillReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public string playerPlantId;

	[JR_Field(fieldIndex = 21)]
	public int skillId;

	[JR_Field(fieldIndex = 22)]
	public int replacedSkillId;

}
