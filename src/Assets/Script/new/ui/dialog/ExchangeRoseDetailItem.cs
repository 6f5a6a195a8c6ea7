/*
 * Renders one rose trade row. showInfo writes the sender or requester line and a hint using NGUI
 * color tags. exchangeFinished and refuseFinished lock the row by clearing canExchange, removing
 * its sound, scale and menu components, and showing a final status.
 */
using UnityEngine;

public class ExchangeRoseDetailItem : MonoBehaviour
{
    public UILabel m_info;
    public UILabel m_tip;

    [HideInInspector]
    public bool canExchange = true;
	
    public void showInfo(int gender, GoodsTradeInfo info)
    {
        // Gender 2 shows a gift from the other player; any other value shows a request from them.
        // Each branch uses its own gender sign code.
        if (gender == 2)
        {
            m_info.text = "[F28D00]" + CommonFunc.GetGenderSignByCode(1) + "  " + info.nickName + "[-][FFFFFF] 向你赠送 [-][00FE06]" + info.goodsNum.ToString() + "[-][FFFFFF] 朵" + info.goodsName + "[-]";
            m_tip.text = "[7EFD00]点击领取[-]";
        }
        else
        {
            m_info.text = "[F28D00]" + CommonFunc.GetGenderSignByCode(2) + "  " + info.nickName + "[-][FFFFFF] 向你索要 [-][00FE06]" + info.goodsNum.ToString() + "[-][FFFFFF] 朵" + info.goodsName + "[-]";
            m_tip.text = "[7EFD00]点击赠送[-]";
        }
    }
    public void exchangeFinished(int gender)
    {
        canExchange = false;
        // Removing MenuGroupItem takes the row out of menu selection handling.
        Destroy(gameObject.GetComponent<UIButtonSound>());
        Destroy(gameObject.GetComponent<UIButtonScale>());
        Destroy(gameObject.GetComponent<MenuGroupItem>());
        if(gender == 2)
        {
            m_tip.text = "[DB0000]已领取[-]";
        }
        else
        {
            m_tip.text = "[DB0000]已送出[-]";
        }
    }

    public void refuseFinished()
    {
        canExchange = false;
        Destroy(gameObject.GetComponent<UIButtonSound>());
        Destroy(gameObject.GetComponent<UIButtonScale>());
        Destroy(gameObject.GetComponent<MenuGroupItem>());
        
        m_tip.text = "[DB0000]已拒绝[-]";
    }

}
