/*
 * Response with the player profile and a double-diamond event string.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 221604, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlayerInfoResp : ResponseGameHead
{
    /// <summary>
    /// Player profile object; doubleDiamondInfo below is colon-separated, so splitting on ':' gives
    /// four parts only when the description itself contains no colon.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 20)]
    public PlayerInfo playerInfo;

    // 双倍钻石数据信息 格式:说明文字:begin_time:end_time:状态（1-开启 0-关闭）
    [JR_FieldAttribute(fieldIndex = 21)]
    public string doubleDiamondInfo;
}
