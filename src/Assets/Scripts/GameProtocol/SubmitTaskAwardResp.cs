/*
 * Reply with code 221031 in which fields 20, 22 and 23 are lists of TaskInfo, BalanceInfo and
 * daily TaskInfo, and field 21 is a single PlayerUpgradeInfo.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 221031, encrypt = true, autoRetry = false, waitResponse = true)]
public class SubmitTaskAwardResp : ResponseGameHead
{
	/// <summary>
	/// This field is a list even though its name reads singular.
	/// </summary>
	[JR_Field(fieldIndex = 20)]
	public List<TaskInfo> taskInfo;

	[JR_Field(fieldIndex = 21)]
	public PlayerUpgradeInfo upgradeInfo;

	[JR_Field(fieldIndex = 22)]
	public List<BalanceInfo> balanceInfo;

	[JR_Field(fieldIndex = 23)]
	public List<TaskInfo> dailyTaskInfoList;

}
