/*
 * Holds the client's copy of the warehouse magic items as a lazily created singleton.
 * SetPlayerPackageAndMagicList takes in the server's magic and package lists. It keeps the package
 * list as given and wraps each magic entry in a user_magic. Readers then fetch either list or look
 * one item up by magic id. The unlocked grid count is stored on its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class WarehouseMagicData : AutoUpdateBase
{
    private List<PlayerPackageInfo> m_PackageList = new List<PlayerPackageInfo>();
    private List<user_magic> m_MagicList = new List<user_magic>();
    /// <summary>
    /// Starts at -1 and stays there until SetUnlockGridsNum runs, including on a new instance
    /// created after Destroy.
    /// </summary>
    private int m_UnlockGridsNum = -1;
    static private WarehouseMagicData m_instance = null;
    
    private WarehouseMagicData() { }
    
    /// <summary>
    /// 获取实例
    /// </summary>
    /// <returns></returns>
    static public WarehouseMagicData GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new WarehouseMagicData();
        }
        return m_instance;
    }

    /// <summary>
    /// 销毁实例
    /// </summary>
    static public void Destroy()
    {
        if (m_instance == null)
            return;
        
        Debug.Log("WarehouseMagicData destroy");
        // Only drops the static reference, so the next GetInstance builds a new instance with
        // empty lists.
        m_instance = null;
    }

    #region Warehouse MagicList

    /// <summary>
    /// 设置神器解锁格子数
    /// </summary>
    public void SetUnlockGridsNum(int num)
    {
        m_UnlockGridsNum = num;
    }

    /// <summary>
    /// 神器解锁格子数
    /// </summary>
    public int GetUnlockGridsNum()
    {
        return m_UnlockGridsNum;
    }

    /// <summary>
    /// 设置精灵背包仓库神器信息列表
    /// </summary>
    public void SetPlayerPackageAndMagicList(List<PlayerMagicInfo> magicInfoList, List<PlayerPackageInfo> packageList)
    {
        // The package list reference is stored as passed, but the magic list is cleared and
        // rebuilt. A null entry makes the user_magic constructor throw partway, leaving only the
        // earlier entries.
        m_PackageList = packageList;

        m_MagicList.Clear();
        for (int i = 0; i < magicInfoList.Count; ++i)
        {
            user_magic newUserMagic = new user_magic(magicInfoList[i]);
            m_MagicList.Add(newUserMagic);
        }
    }

    /// <summary>
    /// 获取精灵背包格子信息列表
    /// </summary>
    public List<PlayerPackageInfo> GetPlayerPackageList()
    {
        return m_PackageList;
    }
    
    /// <summary>
    /// 获取精灵背包神器信息列表
    /// </summary>
    public List<user_magic> GetPlayerMagicList()
    {
        return m_MagicList;
    }

    /// <summary>
    /// 根据神器Id，在神器列表中查找这个神器  return null if not find
    /// </summary>
    public user_magic GetMagicInfoByMagicId(int magicId)
    {
        // Linear scan that returns the first entry whose nested magicId matches. Later entries
        // with the same id are never returned.
        foreach (user_magic item in m_MagicList)
        {
            if (item.magicInfo.magicInfo.magicId == magicId)
            {
                return item;
            }
        }

        return null;
    }
    #endregion
}
