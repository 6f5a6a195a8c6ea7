/*
 * Sends a friend application from the logged-in player to a target player id and reports the
 * outcome in a toast. The caller's GameObject and method name are held in static fields. The
 * response therefore notifies whatever object the most recent call supplied, and it does so only
 * when errorCode is 0.
 */
using UnityEngine;

public class CommonApplyFriend : MonoBehaviour {
    private static GameObject m_targetObj;
    private static string m_method;
    public static void request_ApplyFriendReq(int playerId, GameObject obj,string method) {
        Waiting.ShowWaiting();
        m_targetObj = obj;
        m_method = method;
        ApplyFriendReq req = new ApplyFriendReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        req.dstPlayerInfoId = playerId;
        NetWorkManager.getInstance().sendRequest(11, req, response_ApplyFriendResp);
    }

    private static void response_ApplyFriendResp(TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message recvData)
    {
        // Hides the waiting indicator on every response path, balancing the ShowWaiting call in
        // the request method.
        Waiting.HideWaiting();
        if (errorType == TaltaNex.Network.JR_NetContants.MessageError.OK)
        {
            ApplyFriendResp resp = (ApplyFriendResp)recvData.message;
            if (resp.errorCode != 0)
            {
                Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
            }
            else {
                Toast.showToast("已向该玩家提交好友申请", ToastConfig.ToastShowLength.minddleLen);
                if (m_targetObj != null) {
                    m_targetObj.SendMessage(m_method, SendMessageOptions.DontRequireReceiver);
                }
                
            }
        }
        else
        {
            Debug.LogError("ApplyFriend Error");
            Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
        }
    }
}
