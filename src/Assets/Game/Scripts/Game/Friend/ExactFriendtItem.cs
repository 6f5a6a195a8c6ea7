/*
 * Fills one list row for another player in one of two modes. The recommend form has an add button;
 * the request form has agree and refuse buttons and is tied to a draggable panel and a
 * RequestFriendContent. The add button applies through CommonApplyFriend, which calls
 * receiveApplyFriendResp back by name to disable the button. Agree and refuse send one request
 * with oper_type 0 or 1. On success, the response adds the friend when one is returned and removes
 * the row from its content.
 */
using UnityEngine;

public class ExactFriendtItem : MonoBehaviour {
    public UITexture m_icon;
    public UILabel m_name;
    public UILabel m_level;
    public UILabel m_vipLevel;
    public GameObject m_addFriend;
    public UILabel m_addFriendButtonText;
    public GameObject m_agreeFriend;
    public GameObject m_refuseFriend;
    /// <summary>
    /// Set by both showInfo overloads; the add and handle requests read its playerInfoId.
    /// </summary>
    StrangePlayerInfo m_strangePlayerInfo;
    public int m_idx = 0;
    RequestFriendContent m_requestFriendContent;
    Friend m_friend;

    public void showNone() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Recommend mode: there is no drag panel, the collider is solid, and canApply clears any
    /// earlier applied state on the button.
    /// </summary>
    public void showInfo(StrangePlayerInfo info,Friend friend) {
        m_friend = friend;
        gameObject.SetActive(true);
        m_strangePlayerInfo = info;
        gameObject.GetComponent<UIDragPanelContents>().draggablePanel = null;
        gameObject.GetComponent<BoxCollider>().isTrigger = false;
        canApply();
        m_addFriend.SetActive(true);
        m_agreeFriend.SetActive(false);
        m_refuseFriend.SetActive(false);
        ResourceLoader.GetInstance().GetPlayerIconById(info.headIcon, m_icon);
        m_name.text = CommonFunc.GetGenderSignByCode(info.gender) + "  " + info.nickName;
        m_level.text = info.playerLevel.ToString();
        // A vipLevel of -1 is displayed as level 0.
        if (info.vipLevel == -1)
        {
            m_vipLevel.text = "VIP等级0";
        }
        else {
            m_vipLevel.text = "VIP等级" + info.vipLevel.ToString();
        }
    }

    /// <summary>
    /// Request mode: obj must carry a RequestFriendContent, which the handle response uses to
    /// remove this row. The collider becomes a trigger, and drags go to panel.
    /// </summary>
    public void showInfo(int i,StrangePlayerInfo info,UIDraggablePanel panel,GameObject obj,Friend friend) {
        gameObject.SetActive(true);
        m_friend = friend;
        m_requestFriendContent = obj.GetComponent<RequestFriendContent>();
        m_idx = i;
        m_strangePlayerInfo = info;
        gameObject.GetComponent<UIDragPanelContents>().draggablePanel = panel;
        gameObject.GetComponent<BoxCollider>().isTrigger = true;
        m_addFriend.SetActive(false);
        m_agreeFriend.SetActive(true);
        m_refuseFriend.SetActive(true);
        ResourceLoader.GetInstance().GetPlayerIconById(info.headIcon, m_icon);
        m_name.text = CommonFunc.GetGenderSignByCode(info.gender) + "  " + info.nickName + "  [FFFFFF]加你为好友，快和Ta一起玩吧！[-]";
        m_level.text = info.playerLevel.ToString();
        if (info.vipLevel == -1)
        {
            m_vipLevel.text = "VIP等级0";
        }
        else
        {
            m_vipLevel.text = "VIP等级" + info.vipLevel.ToString();
        }
    }
    
    void OnAddFriend() {
        // Stops locally at 30 or more friends without contacting the server.
        if (m_friend.m_friendList.Count >= 30)
        {
            Toast.showToast("您的好友人数已达上限，不能再添加好友", ToastConfig.ToastShowLength.minddleLen);
            return;
        }
        // The callback is named by a string with DontRequireReceiver, so renaming
        // receiveApplyFriendResp would silently stop the button update.
        CommonApplyFriend.request_ApplyFriendReq(m_strangePlayerInfo.playerInfoId, gameObject, "receiveApplyFriendResp");
    }

    void receiveApplyFriendResp() {
        alreadyApply();
    }
    
    public void alreadyApply() {
        m_addFriend.GetComponent<UIButton>().isEnabled = false;
        m_addFriendButtonText.text = "已申请";
    }

    public void canApply() {
        m_addFriend.GetComponent<UIButton>().isEnabled = true;
        m_addFriendButtonText.text = "添加好友";
    }
    
    void OnAgreeFriend() {
        request_FriendRequestHandleReq(0);
    }

    void OnRefuseFriend() {
        request_FriendRequestHandleReq(1);
    }

    private void request_FriendRequestHandleReq(int type)
    {
        Waiting.ShowWaiting();
        FriendRequestHandleReq req = new FriendRequestHandleReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        req.dstPlayerInfoId = m_strangePlayerInfo.playerInfoId;
        // The value is 0 from OnAgreeFriend and 1 from OnRefuseFriend.
        req.oper_type = (byte)type;
        NetWorkManager.getInstance().sendRequest(11, req, response_FriendRequestHandleResp);
    }

    private void response_FriendRequestHandleResp(TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message recvData)
    {
        Waiting.HideWaiting();
        if (errorType == TaltaNex.Network.JR_NetContants.MessageError.OK)
        {
            FriendRequestHandleResp resp = (FriendRequestHandleResp)recvData.message;

            if (resp.errorCode != 0)
            {
                Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
            }
            else
            {
                // A friendInfo with playerInfoId 0 and an empty or null nickName is read as a
                // refusal; any other friendInfo is added to the friend list.
                if (resp.friendInfo.playerInfoId == 0 && (resp.friendInfo.nickName == string.Empty || resp.friendInfo.nickName == null))
                {
                    Toast.showToast("已拒绝该好友申请", ToastConfig.ToastShowLength.minddleLen);
                }
                else
                {
                    Toast.showToast("成功添加好友", ToastConfig.ToastShowLength.minddleLen);
                    m_friend.addNewFriendToList(resp.friendInfo);
                }
                // The row is found by searching the content's list for this info, so it is removed
                // on both agree and refuse.
                m_requestFriendContent.removeRequestFriendItem(m_requestFriendContent.m_strangePlayerList.IndexOf(m_strangePlayerInfo));
                
            }
        }
        else
        {
            Debug.LogError("FriendRequestHandle Error");
            Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
        }
    }
}
