/*
 * Collects a phone number or QQ id for a physical prize and submits it together with the prize
 * type and id stored by SetTip. On a successful reply it sets the can-receive flag in
 * ActivityData, closes the parent activity dialog and hides itself; on a server error it shows the
 * returned message and stays open.
 */
using UnityEngine;
using TaltaNex.Network;

public class ComfirmReal : MonoBehaviour {

    public UILabel m_takeTip = null;
    //activity请求真实物品
    [HideInInspector]
    [SerializeField]
    public AwardLayer m_activityLayer = null;
    //送的奖品类型
    short m_bizType = 0;
    public UIInput m_qq = null;
    public UIInput m_phone = null;
    //送的物品的唯一标识ID
    int m_bizId = 0;

    /// <summary>
    /// Must be called before confirming; otherwise bizType and bizId are sent as 0.
    /// </summary>
    public void SetTip(string tip, short bizType, int bizId) {
        m_takeTip.text = tip;
        m_bizType = bizType;
        m_bizId = bizId;
    }

    void OnRealConfirm(GameObject item) {
        // Either contact field is enough; with both empty only a toast is shown and nothing is
        // sent.
        if (m_phone.text != string.Empty || m_qq.text != string.Empty) {
            ReceiveRealPrizeReq sendMessage = new ReceiveRealPrizeReq();
            sendMessage.id = UserData.GetInstance().GetPlayerInfoId();
            sendMessage.bizType = m_bizType;
            sendMessage.bizId = m_bizId;
            sendMessage.phone = m_phone.text;
            sendMessage.qq = m_qq.text;
            sendMessage.token = UserData.GetInstance().GetPlayerInfoToken();
            NetWorkManager.getInstance().sendRequest(20, sendMessage, onNetworkResponse);
            Waiting.ShowWaiting();
        } else {
            Toast.showToast("您必须填写一个联系方式。", ToastConfig.ToastShowLength.minddleLen);
        }
    }

    /// <summary>
    /// 网络请求返回处理
    /// </summary>
    /// <param name="errorType"></param>
    /// <param name="msg"></param>
    void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg) {
        //没有错误
        if (errorType == JR_NetContants.MessageError.NONE) {
            // Only reply code 221129 is handled; the waiting indicator is hidden in that case and
            // on a transport error, and other codes are ignored.
            switch (msg.head.code) {
                case 221129:
                    Waiting.HideWaiting();
                    ReceiveRealPrizeResp resp = (ReceiveRealPrizeResp)msg.message;
                    //请求成功
                    if (resp.errorCode == 0) {
                        ActivityData.getInstance().SetShowCanReceiveAwardFlag();
                        Toast.showToast("请求提交成功。", ToastConfig.ToastShowLength.minddleLen);
                        // m_activityLayer is dereferenced here, so it must be assigned before a
                        // successful reply arrives.
                        m_activityLayer.OnCloseDialog2();
                        Close(null);
                    } else {
                        //否则就是错误的
                        Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
                    }
                    break;

                default:
                    break;
            }
        } else {
            Waiting.HideWaiting();//出现错误
        }
    }

    void Close(GameObject item) {
        this.gameObject.SetActive(false);
    }
}
