/*
 * Fills a login-scene user panel from a PlayerInfo, writing the name, level and both currency
 * amounts into labels.
 */
using UnityEngine;

public class UILoginUserInfoWidget : MonoBehaviour
{
    public UILabel UI_UserName;
    public UITexture UI_UserIcon;
    public UILabel UI_UserLv;
    public UILabel UI_UserDiamond;
    public UILabel UI_UserCoin;

    public void showUserInfo(PlayerInfo info)
    {
        UI_UserName.text = info.nickname;
        // The portrait is looked up by headIcon id and applied to UI_UserIcon by the loader, not
        // here.
        ResourceLoader.GetInstance().GetPlayerPortraitById(info.headIcon, UI_UserIcon);
        UI_UserLv.text = "LV. " + info.level.ToString();
        UI_UserDiamond.text = CommonFunc.getMoneyShowText(info.diamond);
        UI_UserCoin.text = CommonFunc.getMoneyShowText(info.billingMoney);
    }

    public void hideUserInfo()
    {

    }
}
