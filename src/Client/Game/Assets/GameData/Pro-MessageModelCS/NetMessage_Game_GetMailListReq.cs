/*
 * Request for the mail list; a type byte left unset goes out as 0, the value that means all mail.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 105002, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetMailListReq : RequestHead
{
    // 指定邮件类型 1系统邮件 2私信  不填表示所有的
    [JR_FieldAttribute(fieldIndex = 20)]
    public byte type;
}
