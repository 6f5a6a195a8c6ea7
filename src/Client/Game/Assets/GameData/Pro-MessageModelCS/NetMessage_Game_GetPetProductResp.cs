/*
 * Response with one page of pet products, page count, page size and a balance entry.
 */
using TaltaNex.Network;
using System.Collections.Generic;

[JR_MessageAttribute(messageCode = 221130, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetPetProductResp : ResponseGameHead
{
    // 总共多少页；排行榜总共20页
    [JR_FieldAttribute(fieldIndex = 20)]
    public byte totalPage;

    // 每页大小(1~20)
    [JR_FieldAttribute(fieldIndex = 21)]
    public byte pageSize;

    // 宠物的类型
    [JR_FieldAttribute(fieldIndex = 22)]
    public List<PetProductInfo> petProductInfoList;
    /// <summary>
    /// A single balance entry, not a list as in the other responses.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 23)]
    public BalanceInfo balanceInfo;
}
