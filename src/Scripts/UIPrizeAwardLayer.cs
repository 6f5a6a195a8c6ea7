/*
 * Lists the system gift bags as UIPrizeAwardItem rows under a grid. It uses the list cached in
 * ActivityData, or fetches it when nothing is cached. Start sets the title and either builds the
 * rows or sends the request, and a successful response stores the list before building them.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPrizeAwardLayer : MonoBehaviour
{
    public UILabel m_title;
    public UIGrid m_parent;
    
    /// <summary>
    /// Creates one row per gift bag from the prefab, passing status, icon, name, description and
    /// id, then repositions the grid once all rows exist.
    /// </summary>
    void InitUI()
    {
        List<SystemGiftBag> systemGiftList = ActivityData.getInstance().GetSystemGiftBagList();
        for (int i = 0; i < systemGiftList.Count; ++i)
        {
            GameObject child = CommonFunc.CreateGameObjectByPath("Prefab/ActivityScene/PrizeAward/PrizeAwardItem", m_parent.transform, new Vector3(0, 0, -2));
            UIPrizeAwardItem controller = child.GetComponent<UIPrizeAwardItem>();
            controller.SetInfo(systemGiftList[i].status, systemGiftList[i].prizeIcon, systemGiftList[i].prizeName, systemGiftList[i].prizeDesc, systemGiftList[i].playerPrizeId);
        }
        m_parent.Reposition();
    }

    void SendGetSystemGiftBagList()
    {
        GetSysGiftBagListReq req = new GetSysGiftBagListReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
        Waiting.ShowWaiting();
    }

    /// <summary>
    /// Only head code 221140 is handled. A nonzero errorCode shows the server message and builds no
    /// rows.
    /// </summary>
    void onNetworkResponse(TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message msg)
    {
        if (errorType == TaltaNex.Network.JR_NetContants.MessageError.NMEC_Ok)
        {
            Waiting.HideWaiting();
            int msgId = msg.head.code;
            switch (msgId)
            {
                case 221140:
                    {
                        GetSysGiftBagListResp resp = (GetSysGiftBagListResp)msg.message;
                        if (resp.errorCode == 0)
                        {
                            Debug.Log(resp.systemGiftBagList.Count);
                            ActivityData.getInstance().SetSystemGiftBagList(resp.systemGiftBagList);
                            InitUI();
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
            Waiting.HideWaiting();
        }
    }

	// Use this for initialization
	void Start () 
    {
        m_title.text = ActivityData.getInstance().GetTitleById(ActivityData.SYSTEM_GIFT);
        
        List<SystemGiftBag> systemGiftList = ActivityData.getInstance().GetSystemGiftBagList();
        // Only null triggers a request; a cached empty list builds no rows and sends nothing.
        if (systemGiftList == null)
        {
            SendGetSystemGiftBagList();
        }
        else
        {
            InitUI();
        }
	}

	// Update is called once per frame
	void Update () {
	}
}
