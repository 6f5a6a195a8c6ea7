/*
 * Request for one page of pet products; pageNo starts at 1 and pageSize runs from 1 to 20.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 121130, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetPetProductReq : RequestHead
{
    // 页数(从1开始)
    [JR_FieldAttribute(fieldIndex = 20)]
    public byte pageNo;

    // 每页大小(1~20)
    [JR_FieldAttribute(fieldIndex = 21)]
    public byte pageSize;
}
