/*
 * Registers network callbacks for three message codes: new friend applications, accepted
 * applications and new goods trades. It relays each one to UI listeners through events on one
 * lazily created shared instance. Screens subscribe and unsubscribe with the add and remove
 * methods. Applications are queued in RequestFriendInfoList, which addFriendRequestTipNotify
 * creates, so that call must come before any 320103 message arrives. Trade records are appended to
 * FriendData's shared list. Flags such as ShowRequestFriend and InBattelScene are set from outside
 * and decide when the tip and toasts appear.
 */
using UnityEngine;
using System.Collections.Generic;
using TaltaNex.Network;

public class FriendRequestTipNotifyManager
{
    /// <summary>
    /// 是否已经显示了添加好友邀请图标（存在一个问题：app刚启动的时候如果有申请消息，需要button的更新是通过新消息，而不是收到
    /// 商城的消息则直接显示图标，所以此处需要一个判断，表明已经显示了图标，该变量在mainmenu的UIButtonEvent中设置）
    /// </summary>
    private bool showRequestFriend = false;
    /// <summary>
    /// 是否有新的好友申请
    /// </summary>
    private bool newFriendRequest = false;
    /// <summary>
    /// 是否当前在战斗场景，如果在此场景则不弹出toast通知
    /// </summary>
    private bool inBattelScene = false;
    /// <summary>
    /// 标识buttonevent是否已经显示了交易信息图标
    /// </summary>
    private bool showGoodsTradeInfo = false;
    /// <summary>
    /// 向所有需要根据申请好友请求及时刷新好友申请“红点”提醒的对象提供通知（例如，mainmenu 主菜单的好友button、friendscene）
    /// 在起别的场景的时候应相应的注销其所注册事件，否则会出现监听事件执行找不到目标对象的问题！
    /// </summary>
    public delegate void FriendRequestNotify(bool show);
    protected event FriendRequestNotify friendRequestNotify;

    public delegate void FriendRequestAcceptNotify(FriendInfo friendInfo);
    protected event FriendRequestAcceptNotify friendRequestAcceptNotify;

    public delegate void NewGoodsTradeInfoNotify(List<GoodsTradeInfo> goodsTradeInfo);
    protected event NewGoodsTradeInfoNotify newGoodsTradeInfoNotify;

    /// <summary>
    /// Created on the first getInstance call and then shared, so every caller sees the same flags,
    /// list and events.
    /// </summary>
    private static FriendRequestTipNotifyManager m_instance;
    public static FriendRequestTipNotifyManager getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new FriendRequestTipNotifyManager();
        }
        return m_instance;
    }

    /// <summary>
    /// 添加好友的玩家信息列表
    /// </summary>
    private List<StrangePlayerInfo> requestFriendInfoList;
    public List<StrangePlayerInfo> RequestFriendInfoList
    {
        get { return requestFriendInfoList; }
        set { requestFriendInfoList = value; }
    }

    public bool ShowRequestFriend
    {
        get { return showRequestFriend; }
        set { showRequestFriend = value; }
    }

    public bool NewFriendRequest
    {
        get { return newFriendRequest; }
        set { newFriendRequest = value; }
    }

    public bool InBattelScene
    {
        get { return inBattelScene; }
        set { inBattelScene = value; }
    }

    public bool ShowGoodsTradeInfo
    {
        get { return showGoodsTradeInfo; }
        set { showGoodsTradeInfo = value; }
    }

    /// <summary>
    /// 注册 新好友申请 监听事件
    /// </summary>
    public void addFriendRequestTipNotify()
    {
        // The list is replaced on every call, which drops any queued applications.
        // FriendApplyNotifyCallBack adds to it without a null check, so this must run first.
        requestFriendInfoList = new List<StrangePlayerInfo>();
        JR_NetworkManager.getInstance().registerNotifyDelegate(320103, FriendApplyNotifyCallBack);
    }
    private void FriendApplyNotifyCallBack(JR_Message msg)
    {
        // The code check repeats the registration key, so a message carrying any other code is
        // ignored.
        if (msg.head.code == 320103)
        {
            ApplyFriendNotify notify = (ApplyFriendNotify)msg.message;
            // An application is kept only when its player id is non-zero and its nickname is
            // non-empty; otherwise the message is dropped without setting NewFriendRequest.
            if (notify.strangePlayerInfo.playerInfoId != 0 && notify.strangePlayerInfo.nickName != null && notify.strangePlayerInfo.nickName != string.Empty)
            {
                NewFriendRequest = true;
                RequestFriendInfoList.Add(notify.strangePlayerInfo);
                // While ShowRequestFriend is true the icon counts as already shown, so listeners
                // are not notified again, but the application is still queued.
                if (!ShowRequestFriend)
                {
                    refreshFriendRequestTip(true);
                }
            }
        }
    }

    /// <summary>
    /// 注册 好友申请被接受后对好友处理的监听事件
    /// </summary>
    public void addFriendRequestHandleNotify()
    {
        JR_NetworkManager.getInstance().registerNotifyDelegate(320106, FriendRequestHandleNotifyCallBack);
    }
    private void FriendRequestHandleNotifyCallBack(JR_Message msg)
    {
        if (msg.head.code == 320106)
        {
            FriendRequestHandleNotify notify = (FriendRequestHandleNotify)msg.message;
            // The toast is suppressed while InBattelScene is true, but the accept event still
            // fires so listeners can update.
            if (!InBattelScene)
            {
                Toast.showToast(notify.friendInfo.nickName + StringInfo.getString(StringInfo.STR_FRIEND_ACCEPT_REQUEST_TOAST), ToastConfig.ToastShowLength.shortLen);
            }

            if (friendRequestAcceptNotify != null)
            {
                friendRequestAcceptNotify(notify.friendInfo);
            }
        }
    }

    /// <summary>
    /// 注册 新的物品交易信息监听事件
    /// </summary>
    public void addGoodsTradeNotify()
    {
        JR_NetworkManager.getInstance().registerNotifyDelegate(320109, GoodsTradeNotifyCallBack);
    }
    private void GoodsTradeNotifyCallBack(JR_Message msg)
    {
        if (msg.head.code == 320109)
        {
            GoodsTradeNotify notify = (GoodsTradeNotify)msg.message;
            // FriendData's list is null before the first trade. In that case a new list is built
            // and stored back; otherwise records are appended to the existing list in place.
            List<GoodsTradeInfo> goodsTradeInfoList = FriendData.getInstance().GoodsTradeInfoList;
            if (goodsTradeInfoList == null)
            {
                goodsTradeInfoList = new List<GoodsTradeInfo>();
            }
            for (int i = 0; i < notify.goodsTradeInfo.Count; i++)
            {
                goodsTradeInfoList.Add(notify.goodsTradeInfo[i]);
            }
            FriendData.getInstance().GoodsTradeInfoList = goodsTradeInfoList;

            if (newGoodsTradeInfoNotify != null)
            {
                // Listeners receive only this message's records, not the accumulated list.
                newGoodsTradeInfoNotify(notify.goodsTradeInfo);
            }
        }
    }

    /// <summary>
    /// 刷新是否有好友申请的提示
    /// 此处不直接修改mainmenu的值，通过监听事件，所有执行的地方不能被销毁！！！相反若执行方法对象失效则需要注销其所添加的该监听事件！
    /// </summary>
    /// <param name="show"></param>
    public void refreshFriendRequestTip(bool show)
    {
        // Listeners are notified first, then the main-menu flag in FriendData is refreshed whether
        // or not any listener is registered.
        if (friendRequestNotify != null)
        {
            friendRequestNotify(show);
        }
        FriendData.getInstance().refreshMainMenuFriendFlag();
    }

    /// <summary>
    /// 添加新好友请求通知
    /// </summary>
    /// <param name="notify"></param>
    public void addNewRequestNotify(FriendRequestNotify notify)
    {
        // Adding the same handler twice makes it run twice per notification, so each add needs a
        // matching remove.
        friendRequestNotify += notify;
    }
    /// <summary>
    /// 移除新好友请求通知
    /// </summary>
    /// <param name="notify"></param>
    public void removeNewRequestNotify(FriendRequestNotify notify)
    {
        friendRequestNotify -= notify;
    }

    /// <summary>
    /// 添加好友申请被处理通知
    /// </summary>
    /// <param name="notify"></param>
    public void addRequestAcceptNotify(FriendRequestAcceptNotify notify)
    {
        friendRequestAcceptNotify += notify;
    }
    /// <summary>
    /// 移除新好友申请被处理通知
    /// </summary>
    /// <param name="notify"></param>
    public void removeRequestAcceptNotify(FriendRequestAcceptNotify notify)
    {
        friendRequestAcceptNotify -= notify;
    }

    /// <summary>
    /// 添加新物品交易通知
    /// </summary>
    /// <param name="notify"></param>
    public void addNewGoodsTradeInfoNotify(NewGoodsTradeInfoNotify notify)
    {
        newGoodsTradeInfoNotify += notify;
    }
    /// <summary>
    /// 移除新物品交易通知
    /// </summary>
    /// <param name="notify"></param>
    public void removeNewGoodsTradeInfoNotify(NewGoodsTradeInfoNotify notify)
    {
        newGoodsTradeInfoNotify -= notify;
    }
}
