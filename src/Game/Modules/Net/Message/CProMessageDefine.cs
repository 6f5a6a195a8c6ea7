/// <summary>
/// Nested MsgType enum that names three MessageCodeConfig response codes for PvP and match lists.
/// </summary>
public class CProMessageDefine
{
    public enum MsgType
    {
        MSG_GET_PVPLIST_RESP = MessageCodeConfig.GetPvPListResp_Code,
        MSG_PK_PVP_RESP = MessageCodeConfig.PKPvPResp_Code,
        MSG_GET_MATCHLIST_RESP = MessageCodeConfig.GetMatchListResp_Code,
    }
}
