/*
 * Response listing the plants recorded in the handbook.
 */
using TaltaNex.Network;
using System.Collections.Generic;

[JR_MessageAttribute(messageCode = 221027, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlantHandbookResp : ResponseGameHead
{
    /// <summary>
    /// One handbook entry per recorded plant.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 20)]
    public List<HandBookInfo> handBookplantIdList;
}
