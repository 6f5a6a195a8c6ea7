/*
 * Wraps a player's plant record with its table data and a gem grid count. One constructor takes
 * the grid count directly. The other searches a grid list by playerPlantId and falls back to 5.
 * Name formatting asks SpriteHouseData for the plant's advance count and wraps the nickname in a
 * color tag chosen from that count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class user_plant
{
    public static int PLANT_STUTAS_NOMRAL = 0;
    public static int PLANT_STUTAS_IN_PLANT_ARRAY = 1;
    public static int PLANT_STUTAS_IN_MATCH  = 2;
    public static int PLANT_STUTAS_IN_PROPERTY = 3;
    public static int PLANT_STUTAS_IN_PLANT_ARRAY_AND_IN_PLANT_MATCH = 4;
    public static int PLANT_VIP_LIMIT = 5;
    public static int PLANT_PROCESS_NOT_ARRIVE = 98;
    public static int PLANT_STUTAS_LOCKED = 99;

    public PlayerPlantDetailInfo plantInfo;
    public cap_plant plantDetail;
    public int m_gemGridNum = 5;
    public user_plant() { }

    public user_plant(PlayerPlantDetailInfo info ,int gridNum)
    {
        if (info == null)
            throw new Exception("init user_plant fail ,PlayerPlantDetailInfo is null");

        plantInfo = info;
        plantDetail = PersistenceGameData.GetInstance().GetPlantById(info.plantId);
        m_gemGridNum = gridNum;
    }

    /// <summary>
    /// playerPlantGemGridInfoList is iterated without a null check, so it must not be null.
    /// </summary>
    public user_plant(PlayerPlantDetailInfo info, List<PlayerPlantGemGridInfo> playerPlantGemGridInfoList)
    {
        if (info == null)
            throw new Exception("init user_plant fail ,PlayerPlantDetailInfo is null");

        plantInfo = info;
        plantDetail = PersistenceGameData.GetInstance().GetPlantById(info.plantId);
        // This default of 5 is kept when no grid entry matches this plant. Otherwise the first
        // match's grid count wins.
        m_gemGridNum = 5;
        foreach (PlayerPlantGemGridInfo gridInfo in playerPlantGemGridInfoList)
        {
            if (gridInfo.playerPlantId == info.playerPlantId)
            {
                m_gemGridNum = gridInfo.grid;
                break;
            }
        }
    }

    public int GetAdvanceNum()
    {
        int advanceNum = 0;
        List<PlayerPlantAdvanceInfo> list = SpriteHouseData.GetInstance().getPlayerPlantAdvanceInfoList();
        // The loop does not stop at a match, so if several entries share the id, the last one's
        // count is used. No match gives 0.
        foreach (PlayerPlantAdvanceInfo info in list)
        {
            if (info.playerPlantId == plantInfo.playerPlantId)
            {
                advanceNum = info.advanceNum;
            }
        }
        return advanceNum;
    }

    public string GetPlantName()
    {
        int advanceNum = GetAdvanceNum();
        // Example: 0 gives white, 1 gives blue, and any other value, including 2 or more or a
        // negative, gives yellow.
        if (advanceNum == 0)
        {
            return "[ffffff]" + plantInfo.nickName + "[-]";
        }
        else if(advanceNum ==1)
        {
            return "[0000ff]" + plantInfo.nickName + "[-]";
        }
        else
        {
            return "[ffff00]" + plantInfo.nickName + "[-]";
        }
    }
    /// <summary>
    /// 更改精灵某些信息
    /// </summary>
    /// <param name="info"></param>
    public void ChangePlayerPlantDetailInfo(PlayerPlantDetailInfo info)
    {
        plantInfo = info;
    }
}
