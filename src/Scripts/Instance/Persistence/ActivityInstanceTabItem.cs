/*
 * Holds one activity-instance tab: SetTabInfo stores its identifier in TabId and puts the display
 * name on the label.
 */
using UnityEngine;

public class ActivityInstanceTabItem : MonoBehaviour
{
    public UILabel m_tabName;

    private string m_tabId;
    public string TabId
    {
        get { return m_tabId; }
        set { m_tabId = value; }
    }

    /// <summary>
    /// 设置活动副本tab页的数据
    /// </summary>
    /// <param name="id">当前tab的唯一标识</param>
    /// <param name="name">tab显示名称</param>
    public void SetTabInfo(string id, string name)
    {
        TabId = id;
        m_tabName.text = name;
    }
}
