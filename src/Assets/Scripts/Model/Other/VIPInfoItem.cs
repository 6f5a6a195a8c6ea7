/*
 * Fills one VIP level row with benefit and gift texts, and disables its claim button if the gift
 * was already claimed. OnTake passes the level and this item to the VIP screen, which calls
 * disableTakeBtn after a successful claim.
 */
using UnityEngine;

public class VIPInfoItem : MonoBehaviour 
{
    VIP vipManager;
    short level;

    public UILabel benefitTitle;
    public UILabel benefitDec;
    public UILabel giftTitle;
    public UILabel giftDec;
    public UIButton takeBtn;

    public void initVIPInfoItem(VipInfo info, VIP manager)
    {
        vipManager = manager;
        level = info.vipLevel;
        benefitTitle.text = "[ffff00]VIP" + level + "[-]特权享受：";
        benefitDec.text = info.vipDesc;
        giftTitle.text = "[ffff00]VIP" + level + "[-]级礼包：";
        giftDec.text = info.packageDesc;
        if (info.isReceive == 1)
        {
            disableTakeBtn();
        }
    }

    public void disableTakeBtn()
    {
        takeBtn.isEnabled = false;
        UILabel lab = (UILabel)takeBtn.GetComponentInChildren<UILabel>();
        lab.text = "已领取";
    }

    void OnTake()
    {
        vipManager.OnTakeGift(level, this);
    }

}
