/*
 * Response with a mail list of one type and the interval in seconds before the client refreshes it
 * again.
 */
using TaltaNex.Network;
using System.Collections.Generic;

[JR_MessageAttribute(messageCode = 205002, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetMailListResp : JR_BaseResponseHead
{
    // 邮件类型 1系统邮件 2私信
    [JR_FieldAttribute(fieldIndex = 20)]
    public byte type;

    // 秒 单位拉取列表刷新时间
    [JR_FieldAttribute(fieldIndex = 21)]
    public short refreashInterval;
    /// <summary>
    /// Mail entries; refreashInterval above is a short, so the longest interval is 32767 seconds,
    /// about 9.1 hours.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 22)]
    public List<MailInfo> mailList;
}
