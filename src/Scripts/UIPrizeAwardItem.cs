/*
 * One row of the prize list, which claims a system gift bag or, when an input field is wired,
 * redeems a typed code. SetInfo fills the row and aims its button message at this object.
 * PrizeAwardGet sends the matching request, and onNetworkResponse tells the two replies apart by
 * the message head code. Rewards are shown in a dialog, and only a claimed gift bag disables the
 * button, marks the item in ActivityData and updates the balance.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPrizeAwardItem : MonoBehaviour
{
    public UILabel m_awardText;
    public UIButton m_awardBtn;
    public UIIconManager m_iconId;
    public UILabel m_title;
    public UILabel m_content;
    public UIInput m_input;
    public string m_prizeId = string.Empty;
    
    /// <summary>
    /// awardState 0 marks the row as already claimed; any other value leaves the button as the
    /// prefab set it.
    /// </summary>
    public void SetInfo(int awardState, int iconId, string title, string content, string prizeId)
    {
        if (awardState == 0)
        {
            SetAwardGetted();
        }

        m_iconId.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM, iconId);
        m_title.text = title;
        m_content.text = content;
        m_prizeId = prizeId;

        // Directs the button's UIButtonMessage at this row's GameObject, so its message reaches
        // this component.
        UIButtonMessage buttonMessage = m_awardBtn.GetComponent<UIButtonMessage>();
        buttonMessage.target = gameObject;
    }

    public void SetAwardGetted()
    {
        m_awardText.text = "已领取";
        m_awardBtn.isEnabled = false;
    }

    /// <summary>
    /// Whether m_input is assigned decides the request. Without it, the gift bag named by m_prizeId
    /// is claimed. With it, the typed text is sent as an invitation code, and empty text only shows
    /// a prompt without sending anything.
    /// </summary>
    private void PrizeAwardGet(GameObject item)
    {
        if (m_input == null)
        {
            GetSysGiftBagReq req = new GetSysGiftBagReq();
            req.id = UserData.GetInstance().GetPlayerInfoId();
            req.token = UserData.GetInstance().GetPlayerInfoToken();
            req.playerPrizeId = m_prizeId;
            NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
            Waiting.ShowWaiting();
        }
        else
        {
            if (m_input.text == string.Empty)
            {
                Toast.showToast("请输入激活码", ToastConfig.ToastShowLength.minddleLen);
                return ;
            }
            ExchangeInvitationReq req = new ExchangeInvitationReq();
            req.id = UserData.GetInstance().GetPlayerInfoId();
            req.token = UserData.GetInstance().GetPlayerInfoToken();
            req.invitationCode = m_input.text;
            NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
            Waiting.ShowWaiting();
        }
    }

    private void onNetworkResponse(TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message msg)
    {
        if (errorType == TaltaNex.Network.JR_NetContants.MessageError.NMEC_Ok)
        {
            // Both requests share this handler, and the head code chooses which response type the
            // message is cast to.
            switch (msg.head.code)
            {
                // A redeemed code lists its goods in a dialog but leaves the button enabled and
                // the cached gift list unchanged.
                case 221610:
                    {
                        Waiting.HideWaiting();
                        ExchangeInvitationResp resp = (ExchangeInvitationResp)msg.message;
                        if (resp.errorCode == 0)
                        {
                            List<DialogIconDefine> iconList = new List<DialogIconDefine>();
                            for (int i = 0; i < resp.goodsInfoList.Count; i += 1)
                            {
                                DialogIconDefine iconDefine = new DialogIconDefine();
                                iconDefine.IconId = resp.goodsInfoList[i].goodsIcon;
                                iconDefine.Number = resp.goodsInfoList[i].goodsNum;
                                iconDefine.name = resp.goodsInfoList[i].goodsName;
                                iconList.Add(iconDefine);
                            }
                            DialogManager.showCommonIconListDialog(StringInfo.getString(StringInfo.STR_TAKE_TITLE), null, null, iconList);
                        }
                        else
                        {
                            Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
                        }
                    }
                    break;
                case 221144:
                    {
                        Waiting.HideWaiting();
                        GetSysGiftBagResp resp = (GetSysGiftBagResp)msg.message;
                        if (resp.errorCode == 0)
                        {
                            List<DialogIconDefine> iconList = new List<DialogIconDefine>();
                            for (int i = 0; i < resp.goodsInfoList.Count; i += 1)
                            {
                                DialogIconDefine iconDefine = new DialogIconDefine();
                                iconDefine.IconId = resp.goodsInfoList[i].goodsIcon;
                                iconDefine.Number = resp.goodsInfoList[i].goodsNum;
                                iconDefine.name = resp.goodsInfoList[i].goodsName;
                                iconList.Add(iconDefine);
                            }
                            DialogManager.showCommonIconListDialog(StringInfo.getString(StringInfo.STR_TAKE_TITLE), null, null, iconList);
                            // After a successful claim, the row, the cached gift entry and the
                            // user's balances are all updated; an error only shows the server
                            // message.
                            SetAwardGetted();
                            ActivityData.getInstance().SetSystemGiftBagItemGetted(m_prizeId);
                            UserData.GetInstance().ChangeUserBalance(resp.balanceInfoList);
                        }
                        else
                        {
                            Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
                        }
                    }
                    break;
            }
        }
        else
        {
            // A failed connection only hides the waiting overlay, with no message shown.
            Waiting.HideWaiting();
        }
    }
}
