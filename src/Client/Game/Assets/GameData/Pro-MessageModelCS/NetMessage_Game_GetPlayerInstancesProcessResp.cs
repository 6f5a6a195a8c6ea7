/*
 * Response that refreshes instance progress: lineups, deepest finished stages and stage grades.
 */
using TaltaNex.Network;
using System.Collections.Generic;

[JR_MessageAttribute(messageCode = 222001, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlayerInstancesProcessResp : ResponseGameHead
{
    /// <summary>
    /// Player lineups, the same type as fieldIndex 28 in the initial-info response.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 22)]
    public List<PlayerArrayInfo> playerArrayInfoList;
    /// <summary>
    /// Deepest finished stages, the same type as fieldIndex 29 in the initial-info response.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 23)]
    public List<InstancesStageInfo> instancesFinishMaxDepthInfoList;
    /// <summary>
    /// Stage grades, the same type as fieldIndex 32 in the initial-info response.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 24)]
    public List<InstancesStageGrade> instancesStageGradeList;
}
