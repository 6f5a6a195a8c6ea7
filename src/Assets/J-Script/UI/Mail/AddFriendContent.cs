/*
 * Add-friend panel with two modes, recommendations and nickname search, switched by
 * m_recommendOrFind and the top-right button. After a successful recommendation fetch, that button
 * is locked for a 10-second countdown. The countdown's running flag and start time live in
 * RecommendFriendCountdownManager, so it outlives this panel being disabled, and OnEnable resumes
 * it from the elapsed time. m_friend is set only in showRecommendFriendList, and OnAddFriend reads
 * its friend list. Friend applications go through CommonApplyFriend with a callback named by
 * string.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using TaltaNex.Network;

public class AddFriendContent : MonoBehaviour
{
    public GameObject m_recommendFriendContent; //推荐好友界面
    public GameObject m_findFriendContent; //搜索好友界面

    public List<RecommendFriendItem> m_recommendFriendList; //推荐好友列表

    private List<StrangePlayerInfo> m_strangePlayerInfoList; //推荐玩家列表
    private int m_currentIdx; //点击添加好友的Item序号

    public UIInput m_nickInput;
    public ExactFriendtItem m_exactFriendtItem; //搜索好友item

    public UILabel m_recommendButtonText;
    private Friend m_friend; //Friend窗口
    public UIButton m_recommendBtn;

    private int m_recommendOrFind = 1; //1:推荐模式,右上按钮为"换一批" , 2:搜索模式,右上按钮为"好友推荐"
    private int countdownNum = 10; //倒计时数字

    void OnEnable()
    {
        //如果没有计时
        if (!RecommendFriendCountdownManager.getInstance().InCountdown)
        {
            setRecommendBtnAvailable(true);
            m_recommendButtonText.text = "换一批";
        }
        else
        {
            // At 9 seconds or more the countdown counts as finished and the shared flag is
            // cleared. Otherwise, with 3.4s elapsed, (int)6.6 = 6, so "(6)" is shown and ticking
            // resumes.
            DateTime currentTime = DateTime.Now; //当前时间
            DateTime startTime = RecommendFriendCountdownManager.getInstance().StartCountdownTime; //开始计时时间
            TimeSpan span = currentTime - startTime; //计算
            if (span.TotalSeconds >= 9)
            {
                setRecommendBtnAvailable(true);
                m_recommendButtonText.text = "换一批";
                RecommendFriendCountdownManager.getInstance().InCountdown = false;
            }
            else
            {
                setRecommendBtnAvailable(false);
                countdownNum = ((int)(10 - span.TotalSeconds));
                m_recommendButtonText.text = "(" + countdownNum + ")";
                StartCoroutine(refreshRecommendCountdownTime());
            }
        }
    }

    //显示推荐玩家列表
    //list: 推荐玩家的列表
    public void showRecommendFriendList(List<StrangePlayerInfo> list, Friend friend)
    {
        m_friend = friend;
        m_strangePlayerInfoList = list;
        // Fills rows up to the smaller of the two counts. Rows past the list's length are hidden.
        for (int i = 0; i < Mathf.Min(m_recommendFriendList.Count, list.Count); i++)
        {
            m_recommendFriendList[i].showInfo(i, list[i]);
        }
        for (int i = list.Count; i < m_recommendFriendList.Count; i++)
        {
            m_recommendFriendList[i].gameObject.SetActive(false);
        }
        m_recommendFriendContent.SetActive(true);
        m_findFriendContent.SetActive(false);
    }

    #region 申请添加好友

    //好友添加按钮
    private void OnAddFriend(GameObject obj)
    {
        //如果好友数已经30个
        if (m_friend.m_friendList.Count >= 30)
        {
            Toast.showToast("您的好友人数已达上限，不能再添加好友", ToastConfig.ToastShowLength.minddleLen);
            return;
        }

        // The row index comes from the RecommendFriendItem on the button's parent. It is stored so
        // the asynchronous reply knows which row to mark.
        int idx = obj.transform.parent.gameObject.GetComponent<RecommendFriendItem>().m_idx;
        m_currentIdx = idx;
        // The reply comes back as a message to this object by method name, so
        // "receiveApplyFriendResp" must match the method below.
        CommonApplyFriend.request_ApplyFriendReq(m_strangePlayerInfoList[idx].playerInfoId, gameObject, "receiveApplyFriendResp");
    }

    //告诉Item 已收到回复
    void receiveApplyFriendResp()
    {
        m_recommendFriendList[m_currentIdx].alreadyApply();
    }

    #endregion

    #region 推荐好友倒数计时

    /// <summary>
    /// The counter drops before it is shown. From 10, the labels "(9)"…"(1)" appear a second apart,
    /// and the tenth pass reaches 0 and finishes, about 9 seconds after start. That matches the
    /// 9-second check in OnEnable. In search mode the counter still runs, but the label is left
    /// alone.
    /// </summary>
    private IEnumerator refreshRecommendCountdownTime()
    {
        while (RecommendFriendCountdownManager.getInstance().InCountdown)
        {
            countdownNum--;
            if (countdownNum < 1)
            {
                // Only in recommend mode is the button reset to "换一批" and unlocked. In search mode
                // it already reads "好友推荐" and was unlocked by OnFindFriend.
                if (m_recommendOrFind == 1)
                {
                    m_recommendButtonText.text = "换一批";
                    setRecommendBtnAvailable(true);
                }
                RecommendFriendCountdownManager.getInstance().InCountdown = false;
                // Reset to 10 so the next countdown starts fresh.
                countdownNum = 10;
                break;
            }

            if (m_recommendOrFind == 1)
            {
                m_recommendButtonText.text = "(" + countdownNum + ")";
            }
            yield return new WaitForSeconds(1);
        }
    }

    //计时完成后通知Button
    public void countdownFinished()
    {
        m_recommendButtonText.text = "换一批";
        setRecommendBtnAvailable(true);
    }
    #endregion

    /// <summary>
    /// 右上按钮点击标记
    /// </summary>
    private void OnChangeRecommendFriend()
    {
        //当前为搜索模式
        if (m_recommendOrFind == 2)
        {
            m_recommendOrFind = 1;
            m_recommendFriendContent.SetActive(true);
            m_findFriendContent.SetActive(false);

            //如果正在倒数计时
            if (RecommendFriendCountdownManager.getInstance().InCountdown)
            {
                setRecommendBtnAvailable(false);
                // countdownNum stays current because the coroutine kept ticking during search
                // mode.
                m_recommendButtonText.text = "(" + countdownNum + ")";
            }
            //计时完成
            else
            {
                m_recommendButtonText.text = "换一批";
            }
        }
        else
        {
            request_RecommendFriendReq();
        }
    }

    //搜索主角玩家标记  
    private void OnFindFriend()
    {
        // Only an exactly empty input is refused; whitespace is sent as typed.
        if (m_nickInput.text == string.Empty)
        {
            Toast.showToast("输入不能为空！", ToastConfig.ToastShowLength.minddleLen);
            return;
        }
        m_recommendOrFind = 2;
        m_recommendButtonText.text = "好友推荐";
        // In search mode the button means "back to recommendations", so it is unlocked even in the
        // middle of a countdown.
        setRecommendBtnAvailable(true);
        request_FindFriendReq();
    }

    #region 推荐好友请求
        private void setRecommendBtnAvailable(bool enable)
        {
            m_recommendBtn.isEnabled = enable;
        }

        //请求推荐好友
        private void request_RecommendFriendReq()
        {
            Waiting.ShowWaiting();
            RecommendFriendReq req = new RecommendFriendReq();
            req.id = UserData.GetInstance().GetPlayerInfoId();
            req.token = UserData.GetInstance().GetPlayerInfoToken();
            // Recommend and search both send code 11. Each reply is routed to its own callback.
            NetWorkManager.getInstance().sendRequest(11, req, response_RecommendFriendResp);
        }

        //接收推荐玩家请求返回
        private void response_RecommendFriendResp(JR_NetContants.MessageError errorType, JR_Message recvData)
        {
            // The waiting indicator is hidden on every outcome, before any checks.
            Waiting.HideWaiting();
            if (errorType == JR_NetContants.MessageError.SC_Success)
            {
                RecommendFriendResp backReq = (RecommendFriendResp)recvData.message;
                if (backReq.errorCode != 0)
                {
                    Toast.showToast(backReq.errorMessage, ToastConfig.ToastShowLength.minddleLen);
                }
                else
                {
                    showRecommendFriendList(backReq.strangePlayerInfoList, m_friend);
                    setRecommendBtnAvailable(false);
                    // The flag and start time are set before the coroutine starts. Its loop runs
                    // only while the flag is true, and OnEnable reads the start time.
                    RecommendFriendCountdownManager.getInstance().InCountdown = true;
                    RecommendFriendCountdownManager.getInstance().StartCountdownTime = DateTime.Now;
                    StartCoroutine(refreshRecommendCountdownTime());
                }
            }
            else
            {
                Debug.LogError("RecommendFriend Error");
                Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
            }
        }
    #endregion


    #region 搜索好友请求
    //请求搜索好友
    private void request_FindFriendReq()
    {
        Waiting.ShowWaiting();
        FindFriendReq req = new FindFriendReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        req.nickName = m_nickInput.text;
        NetWorkManager.getInstance().sendRequest(11, req, response_FindFriendResp);
    }

    //接收主角玩家回复
    private void response_FindFriendResp(JR_NetContants.MessageError errorType, JR_Message recvData)
    {
        Waiting.HideWaiting();
        if (errorType == JR_NetContants.MessageError.SC_Success)
        {
            FindFriendResp backReq = (FindFriendResp)recvData.message;
            if (backReq.errorCode != 0)
            {
                Toast.showToast(backReq.errorMessage, ToastConfig.ToastShowLength.minddleLen);
                // On a search error the result row is cleared. The search content is still shown
                // below.
                m_exactFriendtItem.showNone();
            }
            else
            {
                m_exactFriendtItem.showInfo(backReq.strangePlayerInfo, m_friend);
            }
            m_recommendFriendContent.SetActive(false);
            m_findFriendContent.SetActive(true);
        }
        else
        {
            Debug.LogError("FindFriend Error");
            Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
        }
    }
    #endregion

}
