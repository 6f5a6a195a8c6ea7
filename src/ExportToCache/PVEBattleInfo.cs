/*
 * Keeps the latest PVE PKNPCResp in a singleton created on first use and exposes its loot, plant
 * level and exp lists to the settlement screen. initWithPKNPCResp must run before any getter,
 * since the response field starts out null.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVEBattleInfo {

    private static PVEBattleInfo m_Instance;

    PKNPCResp m_BattleResp;

    private PVEBattleInfo(){
    }

    public static PVEBattleInfo getInstance() {
        if (m_Instance == null) {
            m_Instance = new PVEBattleInfo ();
        }
        return m_Instance;
    }
    public static void destroy() {
        if (m_Instance == null) {
            return;
        }
        m_Instance = null;
    }

    public void initWithPKNPCResp( PKNPCResp resp ){
        m_BattleResp = resp;
    }


    public List<PrizeInfo> getLootList() {
        return m_BattleResp.pkLotteryPrizeInfoList;
    }

    public List<PlayerPlantUpgradeInfo> getPlantLevelList() {
        return m_BattleResp.livePlantLeveInfoList;
    }

	public List<PlayerPropertyArrayPlantExpInfo> getPropertyPlantLevelList() {
		return m_BattleResp.propertyArrayPlantDetailInfoList;
	}

    /// <summary>
    /// Returns the exp gain of the first matching plant entry, or 0 when the id is not in the list.
    /// </summary>
    public int GetPlantDeltaExpByPlantId( string playerPlantId )
    {
        foreach (PlayerPlantExpDelta playerPlantExpDelta in m_BattleResp.playerPlantExpDeltaList)
        {
            if (playerPlantExpDelta.playerPlantId == playerPlantId)
            {
                return playerPlantExpDelta.deltaExp;
            }
        }

        return 0;
    }
}
