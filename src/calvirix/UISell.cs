/*
 * Drives a sell panel for the warehouse item that the warehouse panel reports as current. Show
 * fills the labels and sizes the slider to the owned count, and the slider position picks a
 * quantity from 1 up to that count. Selling asks for confirmation before the warehouse panel sends
 * the request. SellOK then closes the panel or reduces the stored count and redraws.
 */
using UnityEngine;

/// <summary>
/// 物品出售板面
/// </summary>
public class UISell : MonoBehaviour {
    public UIWarehouse m_UIWarehouse; //由它传入物品、个数、价格
    public UILabel m_productDetailDes;
    public UILabel m_productSellPrice;
    public UISprite m_productPayType;
    public UILabel m_productType;
    public UIIconManager m_productIcon;
    public UILabel m_pruductName;
    public UILabel m_sellNum; //出售件数/拥有件数
    public UISlider m_slider;
    WarehouseItemInfo m_info;

    public void Show() {
        m_info = m_UIWarehouse.GetCurrentWarehouseItem();
        m_productIcon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM,m_info.iconId);
        // Item types other than 1, 2 and 3 leave the previous type text in place.
        if(m_info.itemType == 3) {
            m_productType.text = "种类:[ffdc00]道具[-]";
        } else if(m_info.itemType == 2) {
            m_productType.text = "种类:[ffdc00]材料[-]";
        } else if(m_info.itemType == 1) {
            m_productType.text = "种类:[ffdc00]礼包[-]";
        }
        m_pruductName.text = m_info.name;
        m_productSellPrice.text = string.Empty + m_info.coin;
        m_productDetailDes.text = m_info.des;
        // One slider step per owned unit.
        m_slider.numberOfSteps = m_info.num;
        m_slider.sliderValue = 1.0f/m_info.num;
        // Refreshes the count and total price labels for the starting slider position.
        OnSliderChange(m_slider.sliderValue);
    }
    private int GetSellNum() {
        // Maps the 0–1 slider value onto 1..numberOfSteps; with 5 steps, 0.5 gives 1 + round(2) =
        // 3 and 1.0 gives 5.
        return 1 + Mathf.RoundToInt((m_slider.numberOfSteps - 1)*m_slider.sliderValue);
    }
    private void OnSliderChange(float sliderValue) {
        int num = GetSellNum();
        m_sellNum.text = "数量"+"[00ff00]" + num +"/"+m_info.num+"[-]" ;
        // The total price overwrites the unit price written by Show.
        m_productSellPrice.text = string.Empty + num * m_info.coin;
    }
    private void RealSell() {
        m_UIWarehouse.SendSellReq(GetSellNum());
    }
    private void Sell(GameObject item) {
        DialogBtnDefine okBtn = new DialogBtnDefine();
        okBtn.BtnText = StringInfo.STR_OK;
        okBtn.ClickBtnListener = gameObject;
        // The dialog invokes RealSell by name on this object, so renaming that method breaks
        // confirmation.
        okBtn.ClickFuncName = "RealSell";
        okBtn.closeDialog = true;
        DialogBtnDefine cancel = new DialogBtnDefine();
        cancel.BtnText = StringInfo.STR_CANCEL;
        cancel.closeDialog = true;
        DialogManager.showTwoBtnTextCommonDialog("您确定要卖出"+GetSellNum()+"个"+m_info.name+"?", okBtn, cancel);
    }
    private void Close(GameObject item) {
        HideSell();
    }
    public void SellOK() {
        if(GetSellNum() == m_info.num) {
            //全部出售完，直接关闭吧
            HideSell();
        } else {
            //仅仅出售其中一部分，则需要新设置一次仓库信息
            WarehouseItemInfo info = m_UIWarehouse.GetCurrentWarehouseItem();
            // Relies on the slider still holding the position used for the request.
            info.num -= GetSellNum();
            m_UIWarehouse.SetCurrentWarehouseItem(info);
            Show();
        }
    }
    private void HideSell() {
        m_UIWarehouse.HideSell();
    }
}
