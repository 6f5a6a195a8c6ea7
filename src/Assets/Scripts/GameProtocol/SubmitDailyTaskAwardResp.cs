/*
 * Reply with code 221033 that returns a TaskInfo, two short values (activePoint and
 * hasAwardMaxPoint) and a PlayerUpgradeInfo, as fields 20 to 23.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 221033, encrypt = true, autoRetry = true, waitResponse = true)]
public class SubmitDailyTaskAwardResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public TaskInfo taskInfo;

	[JR_Field(fieldIndex = 21)]
	public short activePoint;

	[JR_Field(fieldIndex = 22)]
	public short hasAwardMaxPoint;

	[JR_Field(fieldIndex = 23)]
	public PlayerUpgradeInfo upgradeInfo;

}
