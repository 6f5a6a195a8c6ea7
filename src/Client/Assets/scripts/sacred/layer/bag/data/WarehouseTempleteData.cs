/*
 * Holds a singleton list of temporary goods together with paging counters and a new-item flag.
 * Callers add, change, delete or clear entries by index. GetTempListCleanZeroGoods strips entries
 * whose count is exactly 0 before returning the list. The page values feed IsNeedToUpdage.
 * showFlag stores the flag and calls every handler registered through addNotify.
 */
using UnityEngine;
using System.Collections.Generic;

public class WarehouseTempleteData
{
    private bool m_newTemplete = false;
    private List<TempGoodsInfo> m_TempList = new List<TempGoodsInfo>();
    /// <summary>
    /// Starts at 1, while m_totalPage is 0 until SetTotalPage runs, so IsNeedToUpdage returns false
    /// before then.
    /// </summary>
    private int m_currentPage = 1;
    private int m_totalPage;
    static private WarehouseTempleteData m_instance = null;
    
    private WarehouseTempleteData() 
    {
        m_TempList = new List<TempGoodsInfo>();
    }

    
	public delegate void ShowRefreshFlag(bool show);
	protected event ShowRefreshFlag showRefreshFlag = null;
    
	/// <summary>
	/// 获取实例
	/// </summary>
	/// <returns></returns>
	static public WarehouseTempleteData GetInstance()
	{
		if (m_instance == null)
		{
			m_instance = new WarehouseTempleteData();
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
		
		Debug.Log("WarehouseTempleteData destroy");
		m_instance = null;
    }

    /// <summary>
    /// idx must lie in 0..Count-1, otherwise RemoveAt throws ArgumentOutOfRangeException.
    /// </summary>
    public void DelTemp(int idx)
    {
        m_TempList.RemoveAt(idx);
    }

    /// <summary>
    /// 获取临时对象列表 清理掉货物数量为0的对象
    /// </summary>
    public List<TempGoodsInfo> GetTempListCleanZeroGoods()
    {
        // Walks backwards so that a removal does not shift entries still to be visited. Entries
        // with negative counts are kept because only an exact 0 is removed.
        for (int i = m_TempList.Count - 1; i >= 0; --i)
        {
            if (m_TempList[i].tempGoodsNum == 0)
            {
                m_TempList.RemoveAt(i);
            }
        }
        // Returns the stored list itself, so any change a caller makes to it changes this data.
        return m_TempList;
    }
    /// <summary>
    /// 清理临时对象列表
    /// </summary>
    public void ClearTempList()
    {
        m_TempList.Clear();
    }
    /// <summary>
    /// 添加临时对象
    /// </summary>
    /// <param name="info"></param>
    public void AddTemp(TempGoodsInfo info)
    {
        m_TempList.Add(info);
    }

    /// <summary>
    /// 获取临时对象列表
    /// </summary>
    /// <returns></returns>
    public List<TempGoodsInfo> GetTempList()
    {
        return m_TempList;
    }

    /// <summary>
    /// 用于临时对象数据保存 更改某个临时对象数量
    /// </summary>
    public void ChangeTempItemNumByIdx(int idx, int num)
    {
        // Changes the count in place. An entry set to 0 stays in the list until
        // GetTempListCleanZeroGoods runs.
        m_TempList[idx].tempGoodsNum = num;
    }
    /// <summary>
    /// 设置总页数
    /// </summary>
    /// <param name="page"></param>
    public void SetTotalPage(int page)
    {
        m_totalPage = page;
    }
    /// <summary>
    /// 获取总页数
    /// </summary>
    /// <returns></returns>
    public int GetTotalPage()
    {
        return m_totalPage;
    }

    /// <summary>
    /// Stores the value into m_currentPage, which IsNeedToUpdage compares with the total page
    /// count.
    /// </summary>
    public void SetCurrentPageSize(int pageSize)
    {
        m_currentPage = pageSize;
    }

    public int GetCurrentPageSize()
    {
        return m_currentPage;
    }

    public bool IsNeedToUpdage()
    {
        // True only while the current page is below the total. Example: page 2 of 3 gives true,
        // and page 3 of 3 gives false.
        if (m_currentPage < m_totalPage)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool NewTemplete
    {
        get
        {
            return m_newTemplete;
        }
    }

    public void showFlag(bool show)
    {
        m_newTemplete = show;
        // The event is null while no handler is registered, so it is checked before being invoked.
        if (showRefreshFlag != null) { showRefreshFlag(show); }
    }

    public void addNotify(ShowRefreshFlag notify)
    {
        showRefreshFlag += notify;
    }

    public void removeNotify(ShowRefreshFlag notify)
    {
        showRefreshFlag -= notify;
    }
}
