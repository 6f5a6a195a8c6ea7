/*
 * Keeps the logged-in player's PlayerInfo and its token as one shared object and applies balance
 * updates to it. SetPlayerInfo and both ChangeUserBalance overloads call the inherited
 * OnDataChange after writing. SetPlayerInfoToken and JustChangeUserBalance write without it. Any
 * method that reads or writes a PlayerInfo field needs SetPlayerInfo to have run first, because
 * m_PlayerInfo starts null.
 */
using System.Collections.Generic;

using UnityEngine;

public class UserData : AutoUpdateBase
{
    private static UserData m_instance = null;
    private PlayerInfo m_PlayerInfo;
    private string m_PlayerInfoToken;

    public UserData()
    {
    }

    public static UserData GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new UserData();
        }

        return m_instance;
    }

    public static void Destroy()
    {
        if (m_instance == null)
        {
            return;
        }

        Debug.Log("UserData destroy");
        m_instance = null;
    }

    public void SetPlayerInfoToken(string token)
    {
        m_PlayerInfoToken = token;
    }

    public void SetPlayerInfo(PlayerInfo info)
    {
        m_PlayerInfo = info;
        OnDataChange();
    }

    public PlayerInfo GetPlayerInfo()
    {
        return m_PlayerInfo;
    }

    public int GetPlayerInfoId()
    {
        return m_PlayerInfo.playerInfoId;
    }

    public string GetPlayerInfoToken()
    {
        return m_PlayerInfoToken;
    }

    /// <summary>
    /// Negative levels are reported as 0.
    /// </summary>
    public int GetVipLevel()
    {
        if (m_PlayerInfo.vipLevel < 0)
            return 0;

        return m_PlayerInfo.vipLevel;
    }

    /// <summary>
    /// balanceType picks the field: 1 is billingMoney, 2 diamond, 3 honorPoint and 4 petCard. Any
    /// other type changes nothing but still triggers OnDataChange. honorPoint takes the balance
    /// cast to int.
    /// </summary>
    public void ChangeUserBalance(BalanceInfo info)
    {
        if (info.balanceType == 1)
        {
            m_PlayerInfo.billingMoney = info.balance;
        }

        if (info.balanceType == 2)
        {
            m_PlayerInfo.diamond = info.balance;
        }

        if (info.balanceType == 3)
        {
            m_PlayerInfo.honorPoint = (int)info.balance;
        }

		if (info.balanceType == 4)
		{
			m_PlayerInfo.petCard = info.balance;
		}

        OnDataChange();
    }

    public void JustChangeUserBalance(BalanceInfo info)
    {
        if (info.balanceType == 1)
        {
            m_PlayerInfo.billingMoney = info.balance;
        }

        if (info.balanceType == 2)
        {
            m_PlayerInfo.diamond = info.balance;
        }

        if (info.balanceType == 3)
        {
            m_PlayerInfo.honorPoint = (int)info.balance;
        }

        if (info.balanceType == 4)
        {
            m_PlayerInfo.petCard = info.balance;
        }
    }

    /// <summary>
    /// Applies every entry through JustChangeUserBalance, then calls OnDataChange once for the
    /// whole batch, even for an empty list.
    /// </summary>
    public void ChangeUserBalance(List<BalanceInfo> balanceInfoList)
    {
        foreach (BalanceInfo info in balanceInfoList)
        {
            JustChangeUserBalance(info);
        }
        
        OnDataChange();
    }
}
