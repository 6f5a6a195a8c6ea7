/*
 * Keeps the latest PVP result in a singleton created on first use, starting from a newly
 * constructed PKPvPResp. initWithMatchPkResp builds a fresh response holding only pkInfo and
 * curRank, so its other fields keep their default values.
 */
using UnityEngine;

public class PVPBattleInfo {

    private static PVPBattleInfo m_Instance;

    PKPvPResp m_BattleResp = new PKPvPResp();

    private PVPBattleInfo(){
    }

    public static PVPBattleInfo getInstance() {
        if (m_Instance == null) {
            m_Instance = new PVPBattleInfo ();
        }
        return m_Instance;
    }
    public static void destroy() {
        if (m_Instance == null) {
            return;
        }
        m_Instance = null;
    }

    public void initWithPVPPKResp( PKPvPResp resp ){
        m_BattleResp = resp;
    }
    public void initWithMatchPkResp( MatchPKResp resp ){
        m_BattleResp = new PKPvPResp ();
        m_BattleResp.pkInfo = resp.pkInfo;
        m_BattleResp.curRank = resp.curRank;
    }


    public PKPvPResp getPVPPKResp() {
        return m_BattleResp;
    }
}
