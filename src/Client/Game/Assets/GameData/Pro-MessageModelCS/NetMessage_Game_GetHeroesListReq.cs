/*
 * Request for one page of the heroes leaderboard, with page number, page size and client platform.
 */
using TaltaNex.Network;

/// <summary>
/// Set pageNo, because it starts at 1 and a byte left unset goes out as 0.
/// </summary>
[JR_MessageAttribute(messageCode = 121119, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetHeroesListReq : RequestHead
{
    // 页数(从1开始)
    [JR_FieldAttribute(fieldIndex = 21)]
    public byte pageNo;

    // 每页大小(1~20)
    [JR_FieldAttribute(fieldIndex = 22)]
    public byte pageSize;

    // 个人电脑端0,IOS_TOUCH1,IOS_IPAD2,android_touch3,android_pad4
    [JR_FieldAttribute(fieldIndex = 23)]
    public short gameId;
}
