/*
 * Shows one shop product in a purchase panel and lets the player choose a quantity with a slider,
 * then confirm the purchase. SetInfo fills the panel and resets the quantity. OnSliderChange and
 * GetBuyNum turn the slider position into a count and total price. PurchaseClick checks activity
 * limits, then opens a confirm dialog whose OK button calls SendPurchaseRequest on the shop layer.
 * During a guide, the checks and dialog are skipped and the request is sent at once.
 */
using UnityEngine;

public class UIPurchase : MonoBehaviour
{
    public UIShopLayer mShop;
    private ProductInfo m_productInfo;
    public UILabel m_productDetailDes;
    public UILabel m_productSellPrice;
    public UISprite m_productPayType;
    public UILabel m_productType;
    public UIIconManager m_productIcon;
    public UILabel m_pruductName;
    public UILabel m_purchaseNum;
    public UISlider m_slider;
    /// <summary>
    /// Set only for activity products; while it is non-null, PurchaseClick applies the level, VIP
    /// and stock checks.
    /// </summary>
    private ProductActivity m_productActivity;

    public void SetInfo(ProductActivity productActivity)
    {
        ProductInfo temp = CommonFunc.ProductActivityToProductInfo(productActivity);

        // The ProductInfo overload clears m_productActivity, so the activity must be stored after
        // this call or it would be lost.
        SetInfo(temp);
        m_productActivity = productActivity;
    }

    public void  SetInfo(ProductInfo productInfo)
    {
        m_productActivity = null;
        GuideManager.getInstance().AddStep();
        m_productInfo = productInfo;
        // GetBuyNum multiplies the slider value by this step count, so the two must agree.
        m_slider.numberOfSteps = 99;
        m_productDetailDes.text = m_productInfo.productDetailDescrption;
        m_productSellPrice.text = m_productInfo.discountProductPrice.ToString();
        CommonFunc.SetPayType(m_productPayType,productInfo.productPayType);
        // A product type other than these three leaves the type label showing its previous text.
        if (productInfo.productType == (int)Globe.PRODUCT_TYPE.PRODUCT_TYPE_MAGIC)
        {
            m_productType.text = "种类:[ffdc00]道具[-]";
        }
        else if(productInfo.productType == (int)Globe.PRODUCT_TYPE.PRODUCT_TYPE_MATERIAL)
        {
            m_productType.text = "种类:[ffdc00]材料[-]";
        }
        else if(productInfo.productType == (int)Globe.PRODUCT_TYPE.PRODUCT_TYPE_PACKAGE)
        {
            m_productType.text = "种类:[ffdc00]礼包[-]";
        }
        m_productIcon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM, productInfo.productIconId);
        m_pruductName.text = productInfo.productName;
        m_purchaseNum.text = "数量:  [00ff00]1[-]";
        // Resets the slider so the panel starts at a quantity of one, matching the count label set
        // above.
        m_slider.sliderValue = 1.0f/UIShopLayer.BUY_MAX_NUM;
    }

    private string GetPayTip()
    {
        string outString = "您确定花";
        int buyNum = GetBuyNum();
        // The amount shown is the unit discount price times the slider count, for example 20 × 3 =
        // 60.
        outString += m_productInfo.discountProductPrice * buyNum;
        if(m_productInfo.productPayType == (int)Globe.CURRENCY_TYPE.CURRENCY_DIAMOND)
        {
            outString += "钻石";
        }
        else if(m_productInfo.productPayType == (int)Globe.CURRENCY_TYPE.CURRENCY_COIN)
        {
            outString += "金币";
        }
        else if (m_productInfo.productPayType == (int)Globe.CURRENCY_TYPE.CURRENCY_HORNOUR)
        {
            outString += "荣誉积分";
        }
        outString += "购买" + buyNum + "个" + m_productInfo.productName + ".";
        return outString;
    }

    private void PurchaseClick(GameObject item)
    {
        // When a guide is running, the level, VIP and stock checks and the confirm dialog are all
        // bypassed.
        if (!GuideManager.getInstance().IsGuidingState())
        {
            if (m_productActivity != null)
            {
                PlayerInfo playerInfo = UserData.GetInstance().GetPlayerInfo();
                if (playerInfo.level < m_productActivity.playerMinLevel)
                {
                    Toast.showToast("抱歉，您的等级未达到购买要求", ToastConfig.ToastShowLength.shortLen);
                    return;
                }
                if (UserData.GetInstance().GetVipLevel() < m_productActivity.playerMinVip)
                {
                    Toast.showToast("抱歉，您的VIP等级未达到购买要求", ToastConfig.ToastShowLength.shortLen);
                    return;
                }
                // A limitNum of zero means the activity has no stock limit, so the remaining-count
                // checks are skipped.
                if (m_productActivity.limitNum != 0)
                {
                    if (m_productActivity.remainNum <= 0)
                    {
                        Toast.showToast("不好意思，您心仪的宝贝已经卖光了，请期待下次特惠", ToastConfig.ToastShowLength.shortLen);
                        return;
                    }
                    if (GetBuyNum() > m_productActivity.remainNum)
                    {
                        Toast.showToast("不好意思，您所购买的商品数量不足，请重新选择购买数量", ToastConfig.ToastShowLength.shortLen);
                        return;
                    }
                }
            }
            string tip = GetPayTip();
            DialogBtnDefine okBtn = new DialogBtnDefine();
            okBtn.BtnText = StringInfo.STR_OK;
            okBtn.ClickBtnListener = this.gameObject;
            // The dialog calls the method with this name on this object, so renaming
            // SendPurchaseRequest would break the OK button.
            okBtn.ClickFuncName = "SendPurchaseRequest";
            okBtn.closeDialog = true;
            DialogBtnDefine exitBtn = new DialogBtnDefine();
            exitBtn.BtnText = StringInfo.STR_CANCEL;
            exitBtn.closeDialog = true;
            DialogManager.showTwoBtnTextCommonDialog(tip, okBtn, exitBtn);
        }
        else
        {
            SendPurchaseRequest();
        }
    }

    private void SendPurchaseRequest()
    {
        mShop.SendPurchaseRequest(GetBuyNum());
    }

    int GetBuyNum()
    {
        int buyNun = 0;
        // The exact top of the slider is treated as a special case and maps to BUY_MAX_NUM. Any
        // other position is floored, so a value of 0.5 with 99 steps gives floor(49.5) = 49.
        if(m_slider.sliderValue != 1.0f)
        {
            buyNun = Mathf.FloorToInt(m_slider.sliderValue * m_slider.numberOfSteps);
        }
        else
        {
            buyNun = UIShopLayer.BUY_MAX_NUM;
        }
        return buyNun;
    }

    private void OnSliderChange(float stepValue)
    {
        int buyNum = GetBuyNum();
        m_purchaseNum.text = "数量:  [00ff00]" + buyNum + "[-]";
        m_productSellPrice.text = "" + buyNum * m_productInfo.discountProductPrice;
        // Also updates the price shown in the shop's item summary so it agrees with this panel.
        mShop.mShopItemSimpleInfo.ChangeItemPriceInfo(buyNum);
    }

    //购买提示的关闭按钮
    private void Close(GameObject item)
    {
        gameObject.SetActive(false);
        // Advances the guide again, pairing with the AddStep call made in SetInfo.
        GuideManager.getInstance().AddStep();
    }
}
