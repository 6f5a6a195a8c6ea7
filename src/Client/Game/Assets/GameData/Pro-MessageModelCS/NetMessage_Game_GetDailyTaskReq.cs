/*
 * Request for the daily task list; needAward is a byte, so it goes out as 0 when left unset.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 121032, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetDailyTaskReq : RequestHead
{
    // 是否需要奖励
    [JR_FieldAttribute(fieldIndex = 22)]
    public byte needAward;
}
