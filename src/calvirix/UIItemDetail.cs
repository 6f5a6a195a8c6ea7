/*
 * Fills an item detail panel with name, description, pay type, price and an optional expiry label,
 * then restarts a named coroutine that runs the alpha tweener's Hide enumerator. The coroutine is
 * restarted both on enable and after each SetInfo call.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 物品详情板面
/// </summary>
public class UIItemDetail : MonoBehaviour {
    public UILabel m_itemName;
    public UILabel m_detailDes;
    public UISprite m_payType;
    public UILabel m_price;
    public bool m_isShopItem;
    public PaneAlphaTweener m_panelAlphaTweener;
    public GameObject m_priceGo;
    public UILabel m_expireTime;
    //详情部分
    public void SetInfo(string itemName,int iconId,string detailDes,int payType,int itemType,int price,bool isShopItem,bool isTemp,string expireTime,bool isPackage) {
        // A null expireTime is not equal to Empty, so it takes this branch and shows only the
        // prefix.
        if(expireTime != string.Empty) {
            m_expireTime.text = StringInfo.getString(StringInfo.STR_EXPIRETIME)+expireTime;
        } else {
            m_expireTime.text = string.Empty;
        }
        m_isShopItem = isShopItem;
        m_itemName.text = itemName;

        if(itemType == 1) {
            m_detailDes.text = "內含：" + detailDes;
        } else {
            m_detailDes.text = detailDes;
        }
        CommonFunc.SetPayType(m_payType,payType);
        m_price.text = string.Empty+price;
        // Shop items always show the price; other items hide it when temporary or a package.
        if(m_isShopItem) {
            m_priceGo.SetActive(true);
        } else {
            if(isTemp) {
                m_priceGo.SetActive(false);
            } else if(isPackage) {
                m_priceGo.SetActive(false);
            } else {
                m_priceGo.SetActive(true);
            }
        }
        ReCalculateHideTime();
    }
    public void ReCalculateHideTime() {
        // Stopping by name first cancels any pending Hide, so two routines never run together and
        // the wait starts afresh.
        StopCoroutine ("Hide");
        StartCoroutine ("Hide");
    }
    void OnEnable() {
        StopCoroutine ("Hide");
        StartCoroutine ("Hide");
    }
    IEnumerator Hide() {
        return m_panelAlphaTweener.Hide();
    }
    public void Close() {
        gameObject.SetActive(false);
    }
}
