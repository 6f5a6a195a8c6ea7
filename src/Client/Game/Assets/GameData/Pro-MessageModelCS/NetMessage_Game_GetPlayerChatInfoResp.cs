/*
 * Response with the player's chat channel group, a free-form reserved parameter string and a
 * signature string.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 223001, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlayerChatInfoResp : ResponseGameHead
{
    /// <summary>
    /// Channel group id as an int; fieldIndex 22 is skipped between this and the next field.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 21)]
    public int channelGroupId;

    // 预留參數列表e.g{{"key":"zhipay","value":{"number":"1234","class":"12345"}}|{"key":"alipay","value":{"number":"1223334"}}}
    [JR_FieldAttribute(fieldIndex = 23)]
    public string reservedParameterList;

    // 通过私钥加密用户Id和时间戳
    [JR_FieldAttribute(fieldIndex = 24)]
    public string signature;
}
