/*
 * Response with the daily task list, the player's activity points and the rewards those points
 * unlock.
 */
using TaltaNex.Network;
using System.Collections.Generic;

[JR_MessageAttribute(messageCode = 221032, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetDailyTaskResp : ResponseGameHead
{
    [JR_FieldAttribute(fieldIndex = 21)]
    public int taskNum;
    /// <summary>
    /// Per-task details; activePoint and hasAwardMaxPoint below are shorts, so neither can exceed
    /// 32767.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 22)]
    public List<TaskInfo> taskInfo;

    // 码农活跃每日任务点数
    [JR_FieldAttribute(fieldIndex = 23)]
    public short activePoint;

    // 可领取的最大点数
    [JR_FieldAttribute(fieldIndex = 24)]
    public short hasAwardMaxPoint;

    // 点数可领取的奖励物品
    [JR_FieldAttribute(fieldIndex = 25)]
    public List<UserActiveAwardInfo> activeAwards;
}
