/*
 * Keeps the warehouse materials as a lazily created singleton list of user_material wrappers, each
 * pairing a server record with its table data. SetPlayerMaterialList replaces the whole list.
 * RemovePlayerMaterial subtracts consumed amounts. Both finish by calling OnDataChange from
 * AutoUpdateBase. Lookups by material id and the unlocked grid count, which is -1 until set, are
 * read directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class WarehouseMaterialData : AutoUpdateBase
{
    private List<user_material> m_MaterialList = new List<user_material>();
    private int m_UnlockGridsNum = -1;
    static private WarehouseMaterialData m_instance = null;

    private WarehouseMaterialData() { }

    /// <summary>
    /// 获取实例
    /// </summary>
    /// <returns></returns>
    static public WarehouseMaterialData GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new WarehouseMaterialData();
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

        Debug.Log("WarehouseMaterialData destroy");
        m_instance = null;
    }

    #region Warehouse MateriallnfoList
    
    /// <summary>
    /// 设置精灵背包仓库的 材料信息列表
    /// </summary>
    public void SetPlayerMaterialList(List<PlayerMateriallnfo> materialInfoList)
    {
        // The list is cleared before rebuilding. If a null entry makes the user_material
        // constructor throw, only the entries before it remain and OnDataChange is not reached.
        m_MaterialList.Clear();
        for (int i = 0; i < materialInfoList.Count; ++i)
        {
            user_material newUserMaterial = new user_material(materialInfoList[i]);
            m_MaterialList.Add(newUserMaterial);
        }
        OnDataChange();
    }

    /// <summary>
    /// 从素材列表中移除掉消耗的指定数量的素材
    /// </summary>
    public void RemovePlayerMaterial(int materialId, int materialNum)
    {
        // Only the first entry with a matching id is changed. Example: holding 5 and removing 3
        // leaves 2, while removing 5 or more drops the entry because its count reaches 0 or below.
        // An unknown id changes nothing but still triggers OnDataChange.
        for (int i = 0; i < m_MaterialList.Count; ++i)
        {
            user_material material = (user_material)m_MaterialList[i];
            if (material.materialInfo.materiallnfo.materialId == materialId)
            {
                material.materialInfo.materialNum = material.materialInfo.materialNum - materialNum;
                if (material.materialInfo.materialNum <= 0){
                    m_MaterialList.RemoveAt(i);
                }
                break;
            }
        }
        OnDataChange();
    }
    /// <summary>
    /// 获取精灵背包仓库的 材料信息列表
    /// </summary>
    public List<user_material> GetPlayerMaterialList()
    {
        return m_MaterialList;
    }

    /// <summary>
    /// 根据materialId，在材料列表查找这个材料  return null if not find
    /// </summary>
    public user_material GetMaterialInfoByMaterialId(int materialId)
    {
        // Returns the first material with the given id, or null if none matches.
        foreach (user_material material in m_MaterialList)
        {
            if (material.materialInfo.materiallnfo.materialId == materialId)
            {
                return material;
            }
        }
        return null;
    }
    public void SetUnlockGridsNum(int num)
    {
        m_UnlockGridsNum = num;
    }

    /// <summary>
    /// 材料解锁格子数
    /// </summary>
    public int GetUnlockGridsNum()
    {
        return m_UnlockGridsNum;
    }
    #endregion
}
