/*
 * Shows one rose exchange option with its item icon, a quantity written as "x" plus the number,
 * and the cost. forbidExchange and allowExchange switch the row's BoxCollider, so the row stops or
 * resumes receiving touches, and tint the icon gray or white.
 */
using UnityEngine;

public class RoseItem : MonoBehaviour {

    public UILabel m_num;
    public UILabel m_cost;
    public UIIconManager m_icon;

    public void setInfo(string name, short icon, int num, int cost)
    {
        m_icon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM, icon);
        m_num.text = "x" + num.ToString();
        m_cost.text = cost.ToString();
    }

    /// <summary>
    /// 禁止兑换
    /// </summary>
    public void forbidExchange()
    {
        this.gameObject.GetComponent<BoxCollider>().enabled = false;
        m_icon.GetComponent<UITexture>().color = Color.gray;
    }

    /// <summary>
    /// 允许兑换
    /// </summary>
    public void allowExchange()
    {
        this.gameObject.GetComponent<BoxCollider>().enabled = true;
        m_icon.GetComponent<UITexture>().color = Color.white;
    }
}
