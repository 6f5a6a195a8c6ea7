/*
 * Shows a daily consecutive-login reward panel in the main menu. On Start the panel hides its
 * children and asks the server for the player's login streak and award list; the answer arrives in
 * onNetworkResponse, which either reveals and fills the panel or closes it at once. Close always
 * unregisters the layer, then hands control back to the scene manager, which shows the novice
 * award if one can be claimed and otherwise continues its automatic pop-ups, and finally destroys
 * the panel.
 */
using UnityEngine;
using TaltaNex.Network;
using System.Collections.Generic;
using MessageProtocol;

public class ContinueLoginLayer : MonoBehaviour {
    
    /// <summary>
    /// Static, so it keeps its value across every instance of this layer for the whole session. It
    /// is cleared after the first successful login-list response, and it decides whether failures
    /// close the panel.
    /// </summary>
    public static bool m_isFirstLoad = true;

    public GameObject mContinueLoginAwardNodePrefab;
    public ContinueLoginInfo mContinueLoginInfo;

    public UILabel m_tip;

    [HideInInspector]
    [SerializeField]
    public MainMenuSceneManager SceneManager;

    /// <summary>
    /// Registration with LayerManager happens first so that Close can undo it. The children stay
    /// hidden until the server confirms an award is available, so the player never sees an empty
    /// panel.
    /// </summary>
    void Start()
    {
        LayerManager.getInstance().addOnSpeicalCommonLayer(gameObject, true);
        m_tip.text = StringInfo.getString(StringInfo.STR_CONTINUE_LOGIN_TIP);
        HideAllItem();
        GetAwardList();
    }

    /// <summary>
    /// Returns the shared static flag unchanged; true only until the first successful list response
    /// has been handled.
    /// </summary>
    private bool IfFirstLoad()
    {
        if(m_isFirstLoad)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Deactivates every direct child. The layer's own GameObject stays active so the network
    /// callback can still run on it.
    /// </summary>
    private void HideAllItem()
    {
        for(int i=0;i < gameObject.transform.childCount;i++)
        {
            gameObject.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reactivates every direct child and plays the panel's opening sound effect.
    /// </summary>
    private void ShowAllItem()
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            gameObject.transform.GetChild(i).gameObject.SetActive(true);
        }
        SoundPlayer.getInstance().playSoundEffectById(70);
    }

    /// <summary>
    /// Identifies the player by id and token. The reply is routed to onNetworkResponse, which also
    /// hides the waiting indicator shown here.
    /// </summary>
    private void GetAwardList()
    {
        GetContinueLoginReq req = new GetContinueLoginReq();
        req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        Debug.LogError("loginReqId=" + req.id);
        NetWorkManager.getInstance().sendRequest(20,req, new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
        Waiting.ShowWaiting();
    }

    private void ShowLoginDays(GetContinueLoginResp resp)
    {
        mContinueLoginInfo.m_loginDays.text = resp.loginDays.ToString();
    }

    private void ShowAwardList(GetContinueLoginResp resp)
    {
        GameObject tempObj = null;

        // Creates one node per server award under the content panel. The label joins name and
        // amount with no separator, so prizeName "Gold" with prizeNum 100 shows "Gold100".
        foreach (ContinueLoginAwardInfo  continueLoginAwardInfo in resp.awardPrize)
        {
           tempObj = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/ContinueLoginLayer/ContinueLoginAwardNode", 
                                        mContinueLoginInfo.m_goContentPanel.transform, 
                                        new Vector3(0, 0, -5));
           ContinueLoginItem continueLoginItem = tempObj.GetComponent<ContinueLoginItem>();
           continueLoginItem.init(continueLoginAwardInfo.prizeInfo.prizeName + continueLoginAwardInfo.prizeInfo.prizeNum, 
                                  (int)continueLoginAwardInfo.days, 
                                  (int)resp.loginDays);
           // Each node gets a reference back to this panel's GameObject.
           tempObj.GetComponent<ContinueLoginAwardNode>().ContinueLoginPanel = gameObject;
        }
        // Repositioning runs once after all nodes exist, so the grid lays out the full list.
        mContinueLoginInfo.m_goContentPanel.GetComponent<UIGrid>().Reposition();
    }

    private void ShowLocalAwardList(List<continue_login> continumLoginAwardLlist, GetContinueLoginResp resp )
    {
        GameObject tempObj = null;
        foreach (continue_login continueLoginAwardInfo in continumLoginAwardLlist)
        {
            tempObj = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/ContinueLoginLayer/ContinueLoginAwardNode",
                                        mContinueLoginInfo.m_goContentPanel.transform,
                                        new Vector3(0, 0, -5));
            ContinueLoginItem continueLoginItem = tempObj.GetComponent<ContinueLoginItem>();
            continueLoginItem.init(continueLoginAwardInfo.prize_name + " x"+ continueLoginAwardInfo.prize_num,
                                    continueLoginAwardInfo.day_id, 
                                    (int)resp.loginDays,
                                    1);
            tempObj.GetComponent<ContinueLoginAwardNode>().ContinueLoginPanel = gameObject;
        }
        mContinueLoginInfo.m_goContentPanel.GetComponent<UIGrid>().Reposition();
    }

    private void GetAward()
    {
        GetContinueLoginAwardReq req = new GetContinueLoginAwardReq();
        req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        NetWorkManager.getInstance().sendRequest(20,req, new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
        Waiting.ShowWaiting();
    }

    private void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
    {
        // The waiting indicator is hidden on both the success and error branches, matching the
        // ShowWaiting call made before each request.
        if (errorType == JR_NetContants.MessageError.NONE)
        {
            Waiting.HideWaiting();
            switch (msg.head.code)
            {
                case (int)EMessageCode.MSG_C_S_CONTINUE_LOGIN:

                    GetContinueLoginResp getContinueLoginResponse = (GetContinueLoginResp)msg.message;
                    if (getContinueLoginResponse.errorCode == (int)MessageProtocol.EMessageCode.MSG_S_C_SUCC_CODE)
                    {
                        // When the flag is already false, a successful response changes nothing,
                        // and the panel's children remain hidden.
                        if (IfFirstLoad())
                        {
                            // startup day，or reward recived，or reward unavailable
                            if(getContinueLoginResponse.enableAward == 1)
                            {
                                ShowAllItem();
								ShowLoginDays(getContinueLoginResponse);
                                ShowAwardList(getContinueLoginResponse);
                            }else{
                                Close();
                            }
                            m_isFirstLoad = false;
                        }
                    }
                    else
                    {
                        // A server-side error closes the panel only during the first load. The
                        // error toast is shown in every case.
                        if(m_isFirstLoad)
                        {
                            Close();
                        }
                        Toast.showToast(getContinueLoginResponse.errorMessage, ToastConfig.ToastShowLength.longLen);
                    }
                    break;
                case (int)EMessageCode.MSG_C_S_CONTINUE_LOGIN_AWARD:

                    GetContinueLoginAwardResp resp = (GetContinueLoginAwardResp)msg.message;
                    if (resp.errorCode == (int)MessageProtocol.EMessageCode.MSG_S_C_SUCC_CODE)
                    {
                        // The balance is updated from the response before closing, so any
                        // follow-up pop-up opened by Close already sees the new balance.
                        UserData.GetInstance().ChangeUserBalance(resp.balanceInfo);
                        Close();
                        Toast.showToast(StringInfo.getString(StringInfo.STR_GET_AWARD_SUC), ToastConfig.ToastShowLength.longLen);
                    }
                    else
                    {
                        Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.longLen);
                    }
                    break;
            }
        }
        else
        {
        	//Net work  error .
            Waiting.HideWaiting();
            // A transport failure closes the panel only on the first load. No toast is shown for
            // it.
            if(m_isFirstLoad)
            {
                Close();
            }
        }
    }

    /// <summary>
    /// The order matters: the layer is unregistered and the next pop-up is chosen before the
    /// GameObject is destroyed at the end.
    /// </summary>
    private void Close()
    {
        LayerManager.removeOnSpeicalCommonLayer(gameObject);
        if(NoviceAwardData.getInstance().canGetNoviceAward())
        {
            SceneManager.showNoviceAward();
        }else{
            SceneManager.AutomaticPopUpClose();
        }  
        GameObject.Destroy(gameObject);
    }
}
