/*
 * Manages a tab-style button group. Each button object carries a MenuGroupItem, and an optional
 * parallel list of content panels keeps only the selected index's panel active. A click reaches
 * SelectItem, which updates the old and new items' looks, swaps the panels, shifts the stored
 * indices and sends the index to m_Target. A selection of -1 means nothing is selected. Items keep
 * their own m_index, so the insert and delete helpers renumber them to match list positions, which
 * MenuItemRefresh relies on.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class MenuGroup : MonoBehaviour
{
    // 点击按钮以前的验证函数,如果返回true则不执行跳转按钮功能
    public delegate bool OnChangeBefore();

    public List<GameObject> m_MenuGroup;
    public List<GameObject> m_ContentViewList = new List<GameObject>();     // 每个按钮对应的界面列表
    public GameObject m_Target;                 // 响应的脚本对象
    public string m_CallbackName = string.Empty;// 响应的方法名
    public int m_currentSelectItem = 0;         // 当前选择的按钮索引
    public int m_oldSelectItem = 0;             // 上次选择的按钮索引
    public bool m_sameSendMessage = false;      // 点击相同的按钮是否发送消息
    public UIDraggablePanel m_panel;            // 触发按钮的panel
    public OnChangeBefore m_OnChangeBefore;     // 检查函数

    // 使用前必须用在awake函数
    void Awake()
    {
        // Only the panel at m_currentSelectItem is enabled, and null entries are skipped. If the
        // selection is -1 or past the end, every panel is hidden.
        for (int i = 0; i < m_ContentViewList.Count; i++)
        {
            if (i == m_currentSelectItem)  // 如果按下的是该按钮
            {
                // 显示该界面
                if (m_ContentViewList[i] != null)
                {
                    m_ContentViewList[i].SetActive(true);
                }
            }
            else
            {
                // 隐藏该界面
                if (m_ContentViewList[i] != null)
                {
                    m_ContentViewList[i].SetActive(false);
                }
            }
        }
    }

    // 刷新选中和非选中的状态
    // 增加按钮或删除按钮后可以用这个函数进行刷新
    public void MenuGroupRefresh()
    {
        // Every entry must carry a MenuGroupItem, or GetComponent returns null here.
        foreach (GameObject item in m_MenuGroup)
        {
            MenuGroupItem menuItem = item.GetComponent<MenuGroupItem>();
            menuItem.MenuItemRefresh();
        }
    }

    // 发送信息到目标
    public void SendMessageToTarget(int index)
    {
        if (m_Target != null)
        {
            // RequireReceiver makes Unity log an error if the target lacks the method.
            m_Target.SendMessage(m_CallbackName, index, SendMessageOptions.RequireReceiver);
        }
    }

    // 按钮点击后的处理
    public void SelectItem(int index)
    {
        //如果点击的是选中的按钮
        if (m_currentSelectItem == index)
        {
            // Clicking the already-selected index only resends the message. Looks and panels stay
            // as they are.
            SendMessageToTarget(index);
            return;
        }

        // 将上一次选择的按钮改为没有选择
        if (m_currentSelectItem != -1)
        {
            // A selection of -1 has no previous item to reset.
            MenuGroupItem oldItem = m_MenuGroup[m_currentSelectItem].GetComponent<MenuGroupItem>();
            oldItem.SelectOther();
        }

        // When panels exist, there must be one at both the old and the new index.
        if (m_ContentViewList.Count != 0)
        {
            // 隐藏上一次选择的按钮对应的界面
            if (m_currentSelectItem != -1)
            {
                m_ContentViewList[m_currentSelectItem].SetActive(false);
            }
            // 显示这次选择的按钮对应的界面
            m_ContentViewList[index].SetActive(true);
            // 这次选择的界面发送激活信息
            m_ContentViewList[index].SendMessage("OnActive", null, SendMessageOptions.DontRequireReceiver);
        }

        // The old index is recorded before the new one is stored, so GetOldSelectItem returns the
        // previous tab.
        m_oldSelectItem = m_currentSelectItem;
        m_currentSelectItem = index;

        if (m_panel != null)
        {
            // 调整panel的位置
            m_panel.ResetPositionByOrigiPosition();
        }

        SendMessageToTarget(index);
    }

    // 得到当前选择的索引
    public int GetSelectItem()
    {
        return m_currentSelectItem;
    }

    // 上次选择的索引
    public int GetOldSelectItem()
    {
        return m_oldSelectItem;
    }

    public void AllNotSelect()
    {
        // Refreshing with -1 shows every item as unselected. The content panels are not touched.
        m_currentSelectItem = -1;
        m_oldSelectItem = 0;
        MenuGroupRefresh();
    }

    // 设置一个新的按钮被选中
    public void SetNewSelectItem(int newSelectItem)
    {
        // Only changes the looks. Panels are not swapped, and no message is sent.
        if (newSelectItem < m_MenuGroup.Count)
        {
            m_oldSelectItem = m_currentSelectItem;
            m_currentSelectItem = newSelectItem;
            MenuGroupRefresh();
        }
        else
        {
            Debug.LogError("SetNewSelectItem Idx error(" + newSelectItem + ")");
        }
    }

    /// <summary>
    /// Picks the selection that follows deleting the selected item, using indices from before
    /// removal. The last item moves to Count-2, a lone item gives -1, and otherwise the index
    /// stays. For example, in 4 items, deleting 3 gives 2, and deleting 1 keeps 1, which becomes
    /// the former item 2. It also writes m_currentSelectItem.
    /// </summary>
    private int GetNewSelectIdx()
    { 
        int groupCount = m_MenuGroup.Count;

        if (m_currentSelectItem + 1 == groupCount)
        {
            if (groupCount >= 2)
            {
                m_currentSelectItem = groupCount - 2;
            }
            else
            {
                m_currentSelectItem = -1;
            }
        }
        else if( m_currentSelectItem == 0){
            if (groupCount > 1)
            {
                m_currentSelectItem = 0;
            }
            else
            {
                m_currentSelectItem = -1;
            }
        }
        return m_currentSelectItem;
    }

    /// <summary>
    /// Run before RemoveAt, so that each later item's m_index equals its position after removal.
    /// Objects without a MenuGroupItem are skipped.
    /// </summary>
    private void ChangeMenuGroupItemIdx(int beginIdx)
    {
        for (int i = beginIdx; i < m_MenuGroup.Count; i++)
        {
            MenuGroupItem menuGroupItem = m_MenuGroup[i].GetComponent<MenuGroupItem>();  
            if (menuGroupItem)
            {
                int orgIdx = menuGroupItem.m_index;
                m_MenuGroup[i].GetComponent<MenuGroupItem>().m_index = orgIdx - 1;
            }
        }
    }

    public void DelAllItem()
    {
        // Clears only the button list. The objects and the panel list are left as they are.
        m_currentSelectItem = 0;
        m_oldSelectItem = 0;
        m_MenuGroup.Clear();
    }
    // 删除按钮，需要重新生成MenuGroup的排序
    public int DelItem(int idx)
    {
        // Deleting another item shifts the later ones down, so a selection above idx drops by one.
        // For example, with 3 selected, deleting 1 gives 2.
        if (m_currentSelectItem != idx)
        {
            ChangeMenuGroupItemIdx(idx + 1);
            m_MenuGroup.RemoveAt(idx);
            if (m_currentSelectItem < idx)
            {
                return m_currentSelectItem;
            }
            else
            {
                --m_currentSelectItem;
                return m_currentSelectItem;
            }
        }
        else
        {
            int newSelIdx = GetNewSelectIdx();
            ChangeMenuGroupItemIdx(idx + 1);
            m_MenuGroup.RemoveAt(idx);
            m_currentSelectItem = newSelIdx;

            // The new selection gets the selected look only. Panels and the target are not
            // updated.
            if (m_currentSelectItem != -1)
            {
                MenuGroupItem menuGroupItem = m_MenuGroup[m_currentSelectItem].GetComponent<MenuGroupItem>();
                menuGroupItem.SelectThis();
            }
            
            return newSelIdx;
        }
    }

    public void AddMenuGroupItemByIdx(GameObject item, int idx)
    {
        AddMenuGroupItemByIdx(item, idx, false);
    }

    public void AddMenuGroupItemByIdx(GameObject item, int idx, bool reflashOther)
    {
        MenuGroupItem menuGroupItem = item.GetComponent<MenuGroupItem>();
        // The item is bound to this group with the given index before insertion.
        menuGroupItem.m_index = idx;
        menuGroupItem.m_menuGroup = this;
        m_MenuGroup.Insert(idx, item);
        // Appending at the end needs no renumbering.
        if (idx + 1 == m_MenuGroup.Count)
        {
            return;
        }
        // Without reflashOther, the items after idx keep their old m_index, which now lags their
        // position by one.
        if (reflashOther)
        {
            for (int i = idx +1; i < m_MenuGroup.Count; ++i)
            {
                MenuGroupItem anotherItem = m_MenuGroup[i].GetComponent<MenuGroupItem>();
                anotherItem.m_index = i;
            }
        }
    }

    /// <summary>
    /// Renumbers every item to its list position.
    /// </summary>
    public void ReflashIdxByOrder()
    {
        for (int i = 0; i < m_MenuGroup.Count; ++i)
        {
            MenuGroupItem anotherItem = m_MenuGroup[i].GetComponent<MenuGroupItem>();
            anotherItem.m_index = i;
        }
    }
}
