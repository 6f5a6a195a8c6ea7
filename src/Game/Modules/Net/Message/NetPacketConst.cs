/*
 * Enum naming the daily world boss response code from MessageCodeConfig.
 */
namespace TaltaNex.Network.Protocal
{
    public enum NetPacketConst
    {
        GetDailyWorldBossResp = MessageCodeConfig.GetDailyWorldBossResp_Code,
    }
}
