/*
 * Drives a two-tab friend panel in which tab 0 shows recommended players and tab 1 shows incoming
 * friend requests. init registers the panel for back-key handling and subscribes two callbacks
 * with FriendRequestTipNotifyManager, and OnExitClicked removes all three, so each init needs a
 * matching exit. Switching tabs updates the manager's request flags. Requests arriving while tab 0
 * is current are appended to the request content at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class AddFriendDetail : BackDeal {
    public MenuGroup m_group;
    public List<StrangePlayerInfo> m_recommendFriendList;
    public List<StrangePlayerInfo> m_requestFriendList;
    public AddFriendContent m_addFriendContent = null;
    public RequestFriendContent m_requestFriendContent = null;
    public RequestButton m_requestFriendBtnTip;
    Friend m_friend;
    /// <summary>
    /// Tracks whether tab 0 is current; getNewRequest appends incoming requests only while this is
    /// true.
    /// </summary>
    bool m_showAddFriendContent = true;

    /// <summary>
    /// Resets the panel to tab 0, fills both contents, then subscribes refreshNewFriendRequestTip
    /// and getNewRequest.
    /// </summary>
    public void init(Friend friend) {
        BackDealManager.getInstance().Add(this);
        m_showAddFriendContent = true;
        m_friend = friend;
        // Syncs the badge with the manager's pending flag before subscribing for later changes.
        refreshNewFriendRequestTip(FriendRequestTipNotifyManager.getInstance().NewFriendRequest);
        m_group.SetNewSelectItem(0);
        m_addFriendContent.gameObject.SetActive(true);
        m_requestFriendContent.gameObject.SetActive(false);
        m_addFriendContent.showRecommendFriendList(m_recommendFriendList, friend);
        m_requestFriendContent.init(m_requestFriendList, friend);
        FriendRequestTipNotifyManager.getInstance().addNewRequestNotify(refreshNewFriendRequestTip);
        FriendRequestTipNotifyManager.getInstance().addNewRequestNotify(getNewRequest);
    }

    /// <summary>
    /// Opening tab 1 marks requests as seen: it clears the flag, hides the tip and replaces the
    /// manager's pending list with an empty one.
    /// </summary>
    void OnTabSelect(int idx) {

        if (idx == 1) {
            m_showAddFriendContent = false;
            FriendRequestTipNotifyManager.getInstance().ShowRequestFriend = true;
            FriendRequestTipNotifyManager.getInstance().refreshFriendRequestTip(false);
            FriendRequestTipNotifyManager.getInstance().NewFriendRequest = false;
            FriendRequestTipNotifyManager.getInstance().RequestFriendInfoList = new List<StrangePlayerInfo>();
        }

        // Returning to tab 0 when requests arrived meanwhile restores the badge and appends each
        // pending entry to the request content.
        if (idx == 0) {
            FriendRequestTipNotifyManager.getInstance().ShowRequestFriend = false;
            if (FriendRequestTipNotifyManager.getInstance().NewFriendRequest) {
                FriendRequestTipNotifyManager.getInstance().refreshFriendRequestTip(true);
                // Creates the list if needed, because the index passed below is taken from its
                // Count.
                if (m_requestFriendContent.m_strangePlayerList == null) {
                    m_requestFriendContent.m_strangePlayerList = new List<StrangePlayerInfo>();
                }
                for (int i = 0; i < FriendRequestTipNotifyManager.getInstance().RequestFriendInfoList.Count; i++) {
                    StrangePlayerInfo info = FriendRequestTipNotifyManager.getInstance().RequestFriendInfoList[i];
                    m_requestFriendContent.m_strangePlayerList.Add(info);
                    // Count - 1 is the slot just added; with 3 existing entries, the new item is
                    // created at index 3.
                    m_requestFriendContent.createNewRequestFriend(m_requestFriendContent.m_strangePlayerList.Count - 1, info, m_friend);
                }
            }
            m_showAddFriendContent = true;
        }
    }

    public override void DealBackKey() {
        OnExitClicked();
    }

    /// <summary>
    /// Undoes init in reverse order and re-shows the badge if a request is still unseen.
    /// </summary>
    void OnExitClicked() {
        BackDealManager.getInstance().Del(this);
        FriendRequestTipNotifyManager.getInstance().ShowRequestFriend = false;
        if (FriendRequestTipNotifyManager.getInstance().NewFriendRequest) {
            FriendRequestTipNotifyManager.getInstance().refreshFriendRequestTip(true);
        }

        FriendRequestTipNotifyManager.getInstance().removeNewRequestNotify(getNewRequest);
        FriendRequestTipNotifyManager.getInstance().removeNewRequestNotify(refreshNewFriendRequestTip);
        gameObject.SetActive(false);
    }

    void refreshNewFriendRequestTip(bool show) {
        m_requestFriendBtnTip.showNewRequest(show);
    }

    /// <summary>
    /// With the panel active, tab 0 current and show true, copies every pending entry into the
    /// request content, in the same way as the tab switch.
    /// </summary>
    void getNewRequest(bool show) {
        if (gameObject.activeSelf && m_showAddFriendContent && show) {
            if (m_requestFriendContent.m_strangePlayerList == null) {
                m_requestFriendContent.m_strangePlayerList = new List<StrangePlayerInfo>();
            }
            for (int i = 0; i < FriendRequestTipNotifyManager.getInstance().RequestFriendInfoList.Count; i++) {
                StrangePlayerInfo info = FriendRequestTipNotifyManager.getInstance().RequestFriendInfoList[i];
                m_requestFriendContent.m_strangePlayerList.Add(info);
                m_requestFriendContent.createNewRequestFriend(m_requestFriendContent.m_strangePlayerList.Count - 1, info, m_friend);
            }
        }
    }
}
