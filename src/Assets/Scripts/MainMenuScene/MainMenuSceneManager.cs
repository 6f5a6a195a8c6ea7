/*
 * Sets up and runs the main menu scene. Awake registers the world camera. Start first subscribes
 * to boss updates and hides the bosses until boss data arrives. On the first load of a run it asks
 * the server for boss, friend and goods-trade data and shows the continue-login layer. On later
 * loads it runs the guide, and the notice when no guide is running. Each network response stores
 * its data in shared singletons. ShowGuideModelArray locks the menu down to one target and
 * attaches a GuideModelAnchor; HideGuideModelArray removes that anchor and its models.
 */
using UnityEngine;
using TaltaNex.Network;
using TaltaNex.Network.Protocal;

public class MainMenuSceneManager : MonoBehaviour
{
	/// <summary>
	/// Static, so it keeps its value across reloads of this scene. Start clears it on the first
	/// load.
	/// </summary>
	public static bool m_isFirstLoad = true;
	
    //是否跳转到好友界面
    private static bool m_showFriendScene = false;

	/// <summary>
	/// Passed to GuideManager and GuideModelAnchor for guide display.
	/// </summary>
	public Camera guideCamera;
	/// <summary>
	/// Registered in Awake so that components reading the used camera in their own Start find it
	/// set.
	/// </summary>
	public Camera m_worldCamera;

	//用于指南的场景中的tips点
	public Transform [] m_arrayPoint;
	//指南对象的锚点
	public Transform GuideModelAnchorPoint;

    //世界BOSS
    public GameObject []m_worldBoss;

	void Awake()
	{
		// Stores the world camera in MainMenuSceneCameraManager.
		MainMenuSceneCameraManager.GetInstance().SetCamera(m_worldCamera);
	}

    /// <summary>
    /// 隐藏BOSS
    /// </summary>
    void HideBoss()
    {
        // Null entries are skipped. An entry with a BuildingAnchor is hidden through it; any other
        // entry is deactivated.
        foreach (GameObject item in m_worldBoss)
        { 
            if(item != null)
            {
                BuildingAnchor anchor = item.GetComponent<BuildingAnchor>();
                if (anchor != null)
                {
                    anchor.Hide();
                }
                else
                {
                    item.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 显示BOSS
    /// </summary>
    void ShowBoss()
    {
        foreach (GameObject item in m_worldBoss)
        {
            if (item != null)
            {
                // Mirrors HideBoss, using Show or SetActive(true) for each entry.
                BuildingAnchor anchor = item.GetComponent<BuildingAnchor>();
                if (anchor != null)
                {
                    anchor.Show();
                }
                else
                {
                    item.SetActive(true);
                }
            }
        }
        // Records that the bosses have been shown, so later Start calls skip hiding them.
        DailyBossInfo.getInstance().m_isBossShowed = true;
    }

	// Use this for initialization
	void Start()
	{
        // Initializes chatroom data with false.
        ChatroomData.getInstance().InitChatroom(false);

        //主动订阅BOSS挑战结果，防止停留在此界面时无法收到战斗结果
        DailyBossInfo.getInstance().m_dialyBossInfoRecv += ShowWorldBoss;

        //若未拿到BOSS数据，先设置BOSS为隐藏状态
        if (!DailyBossInfo.getInstance().m_isBossShowed)
        {
            // Runs only while no boss data has been applied in this run.
            HideBoss();
        }

        //播放主界面音乐
		SoundPlayer.getInstance().playBgMusicById(1002);

        //第一次登入游戏时加载
		if (m_isFirstLoad)
		{
            //向服务器获取BOSS数据
            SendGetWorldBossBasicInfoReq();
			// Passing false fetches friend data silently: no waiting indicator and no change of
			// scene.
			request_GetFriendReq(false);
			// Runs only on the first load, together with the boss and friend requests.
			request_GoodsTradeInfoReq();
		}

		//初始化弹出层
		BackDealManager.getInstance().Clear();
		
		// Later loads run the guide, and the notice only if no guide is active. The first load
		// shows the continue-login layer instead.
		if (!m_isFirstLoad)
		{
			// Guide and notice run only on loads after the first.
			ShowGuide();
			if (!GuideManager.getInstance().IsGuidingState())
			{
				// Shown only when no guide is active.
				ShowNotice();	
			}
		}
		else
		{
			// Cleared here so that every later load takes the other branch.
			m_isFirstLoad = false;

            // Shown only on the first load of the run.
            showContinueLogin();

		}

        // 获取体力	
        getPhysicalInfo();
        
        // Runs on every load, after the guide and notice branch.
        CommonFunc.CreateUIChatRoomJustShowLayer(true);
		CommonFunc.CreateUITrumpetLayer();  
	}
	
	/// <summary>
	/// 禁用主界面按钮和其它指南不需要的东西
	/// </summary>
	void DisalbeMainMenuButtonAndDisable3DObject(string targetDesc)
	{
		//find all buttons
        GameObject gameTarget = GameObject.Find("MainMenu"); 
        // Requires scene objects named MainMenu, UIChatRoomJustShowLayer and 3DButton to exist.
        // Every UIButtonMessage under them must also carry a BoxCollider.
        Transform trans = gameTarget.transform;  
        UIButtonMessage[] allMenu =trans.GetComponentsInChildren<UIButtonMessage>();
        foreach (UIButtonMessage item in allMenu)
        {
        	// Both the message script and the collider are disabled, so taps neither hit the
        	// button nor reach its handler.
        	item.enabled = false;
            BoxCollider box = item.GetComponent<BoxCollider>();
			// Disabling the collider stops taps from hitting the button at all.
			box.enabled = false;
        }

        gameTarget = GameObject.Find("UIChatRoomJustShowLayer");
        trans = gameTarget.transform;
        allMenu = trans.GetComponentsInChildren<UIButtonMessage>();
        foreach (UIButtonMessage item in allMenu)
        {
            // Chatroom buttons are disabled in the same two steps as the menu buttons.
            item.enabled = false;
            BoxCollider box = item.GetComponent<BoxCollider>();
            box.enabled = false;
        }
		
		//find all 3d item in ui,because when guide item apper, the 3d item will go top
		gameTarget = GameObject.Find("3DButton"); 
        trans = gameTarget.transform;  
        MainMenuItemInfo[] allItem =trans.GetComponentsInChildren<MainMenuItemInfo>();
        foreach (MainMenuItemInfo item in allItem)
        {
        	// Destroy removes only the MainMenuItemInfo component from each non-target item, not
        	// the item itself.
        	if(item.m_itemInfo != targetDesc)
			{
        		Destroy(item);
			}
        }
	}
	
	public void ShowGuideModelArray(Rect rect,int direction,string targetDesc)
	{
		// Disables the buttons and other 3D targets before the guide model is attached.
		DisalbeMainMenuButtonAndDisable3DObject(targetDesc);
		//选择目标热点的位置
		Transform targetPoint = null;
		// Maps the target key to one of eight points, index 0 to 7, so m_arrayPoint needs at least
		// eight entries. An unknown key leaves targetPoint null.
		if(targetDesc == MainMenuConfig.MAINMENU_ITEM_MYSTERYCAVE)
		{
			targetPoint = m_arrayPoint[0];
		}
		else if (targetDesc == MainMenuConfig.MAINMENU_ITEM_PETSHOP)
		{
			targetPoint = m_arrayPoint[1];
		}
		else if (targetDesc == MainMenuConfig.MAINMENU_ITEM_RANK)
		{
			targetPoint = m_arrayPoint[2];
		}
		else if (targetDesc == MainMenuConfig.MAINMENU_ITEM_MATCH)
		{
			targetPoint = m_arrayPoint[3];
		}
		else if (targetDesc == MainMenuConfig.MAINMENU_ITEM_GOLD)
		{
			targetPoint = m_arrayPoint[4];
		}
		else if (targetDesc == MainMenuConfig.MAINMENU_ITEM_INSTANCE)
		{
			targetPoint = m_arrayPoint[5];
		}
        else if (targetDesc == MainMenuConfig.MAINMENU_WORLD_BOSS)
        {
            targetPoint = m_arrayPoint[6];
        }
        else if (targetDesc == MainMenuConfig.MAINMENU_GEM)
        {
            targetPoint = m_arrayPoint[7];
        }

		// The anchor is added to this object, which lets HideGuideModelArray find it with
		// GetComponent.
		gameObject
			.AddComponent<GuideModelAnchor> ()
			.SetInfo ("Prefab/Common/Guide/UIGuideModelItem",GuideModelAnchorPoint,rect,direction,targetDesc,targetPoint,guideCamera,
				MainMenuSceneCameraManager.GetInstance().GetUsedCamera()); 
	}
	
	public void HideGuideModelArray()
	{
		GuideModelAnchor inRoomModelAnchor 
			= gameObject.GetComponent<GuideModelAnchor> ();
		
		if (inRoomModelAnchor != null)
		{
			// Removing the component on its own does not clear the model objects it created; the
			// next line does that.
			Object.Destroy(inRoomModelAnchor);
		}
				
		// Destroys every child under the anchor point, which clears the guide models.
		CommonFunc.DestroyAllChild(GuideModelAnchorPoint);
	}
	
	private void ShowGuide()
	{
		// BeginGuiding shows guide step 1, and Guiding adds a step. Any other state shows nothing.
		GuideManager.GuideState st = GuideManager.getInstance().StartGuiding();
		if (st == GuideManager.GuideState.BeginGuiding)
		{
			GuideManager.getInstance().ShowGuild(guideCamera,1);
		}
		else if (st == GuideManager.GuideState.Guiding)
		{
			GuideManager.getInstance().AddStep(guideCamera);
		}
	}
	
	private void ShowNotice()
	{
		// The notice opens only when AnnouncementData reports that a tip is needed.
		if (AnnouncementData.getInstance().IsNeedTip())
		{
			showNotice();	
		}
	}

	/// <summary>
	/// 自动弹出前的关闭后的操作
	/// </summary>
	public void AutomaticPopUpClose()
	{
		// Runs the same guide-then-notice sequence that Start uses on later loads.
		ShowGuide();
		if (!GuideManager.getInstance().IsGuidingState())
		{
			ShowNotice();	
		}
	}

	/// <summary>
	/// 获取体力信息
	/// </summary>
	private void getPhysicalInfo()
	{
		// Physical info arrives through the timing-operation request.
		request_TimingOperateReq();
	}

    /// <summary>
    /// 向服务器获取BOSS数据
    /// </summary>
    void SendGetWorldBossBasicInfoReq()
    {
        // Every request here carries the player's id and token from UserData.
        GetDailyWorldBossReq req = new GetDailyWorldBossReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        Debug.Log("playerInfoid = " + req.id);
        // The reply is handled by onNetworkResponse.
        NetWorkManager.getInstance().sendRequest(21,
        req, onNetworkResponse);
    }

	// Update is called once per frame
    void Update()
	{
	}

    /// <summary>
    /// Network回调方法
    /// </summary>
    /// <param name="errorType"></param>
    /// <param name="msg"></param>
    void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
    {
        switch (errorType)
        {
            case JR_NetContants.MessageError.None:

                // Only replies with the GetDailyWorldBossResp code are handled; other codes are
                // ignored.
                if (msg.head.code == (int)NetPacketConst.GetDailyWorldBossResp)
                {
                    GetDailyWorldBossResp resp = (GetDailyWorldBossResp)msg.message;
                    if (resp.errorCode == NetConstant.SUCCESS_STATU)
                    {
                        // The boss info is stored in DailyBossInfo before the bosses are shown.
                        DailyBossInfo.getInstance().SetBossShowTime(resp.bossInfo);
                        ShowWorldBoss();
                    }
                    else
                    {
                        // A server error shows the error message; the bosses stay as they are.
                        Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.shortLen);
                    }
                }
                break;
            default:
                // On any transport error only the waiting indicator is hidden.
                Waiting.HideWaiting();
                break;
        }
    }

    /// <summary>
    /// Reached both from the boss reply and from the m_dialyBossInfoRecv subscription made in
    /// Start.
    /// </summary>
    void ShowWorldBoss()
    {
        ShowBoss();
    }
	
	/// <summary>
	/// 连续登陆
	/// </summary>
	public void showContinueLogin()
	{
		// Created at the origin with no parent.
		GameObject l_go_continueLogin = CommonFunc.CreateGameObjectByPath(
			"Prefab/MainMenuScene/ContinueLoginLayer/UIContinueLoginLayer", 
			null, new Vector3(0f, 0f, 0f)) as GameObject;
		ContinueLoginLayer continueLogin = l_go_continueLogin.GetComponent<ContinueLoginLayer>();
		// Gives the layer a reference back to this manager.
		continueLogin.SceneManager = this;
	}
	
	/// <summary>
	/// 出现新手奖励界面
	/// </summary>
	public void showNoviceAward()
	{
		GameObject l_go_noviceAwardLayer = CommonFunc.CreateGameObjectByPath(
			"Prefab/MainMenuScene/NoviceAwardLayer/NoviceAwardLayer", 
			null, new Vector3(0f, 0f, 0f)) as GameObject;
		
		// The NoviceAwardLayer component sits on the child named NoviceAward, not on the root of
		// the prefab.
		NoviceAwardLayer noviceAward = l_go_noviceAwardLayer.transform.FindChild("NoviceAward").
													GetComponent<NoviceAwardLayer>();
		noviceAward.SceneManager = this;
		// Marks the award layer as shown for a first login.
		noviceAward.firstLogin = true;
	}
	
	/// <summary>
	/// 进入公告栏
	/// </summary>
	private void showNotice()
	{
		// Placed at z -2.
		CommonFunc.CreateGameObjectByPath(
			"Prefab/MainMenuScene/Announcement/UIAnnouncementLayer",
			null,new Vector3(0f, 0f, -2f));
	}
	
    /// <summary>
    /// 进入好友界面
    /// </summary>
    private void onFriend()
    {
        // With true, the request shows the waiting indicator and opens FriendScene when it
        // succeeds.
        request_GetFriendReq(true);
    }

    public void request_GetFriendReq(bool show)
    {
        // Static flag that the reply reads. It decides whether the waiting indicator, toasts and
        // the scene change happen.
        m_showFriendScene = show;
        if(m_showFriendScene)
        {
            Waiting.ShowWaiting();
        }
        GetFriendReq getFriendReq = new GetFriendReq();
        getFriendReq.id = UserData.GetInstance().GetPlayerInfoId();
        getFriendReq.token = UserData.GetInstance().GetPlayerInfoToken();
        // The reply is handled by response_GetFriendResp.
        NetWorkManager.getInstance().sendRequest(11,
            getFriendReq, response_GetFriendResp);
    }

    public void response_GetFriendResp(JR_NetContants.MessageError errorType, JR_Message recvData)
    {
        // The waiting indicator was only shown when the flag was set, so it is only hidden in that
        // case.
        if (m_showFriendScene)
        {
            Waiting.HideWaiting();
        }
        switch (errorType)
        {
            case JR_NetContants.MessageError.None:
                {
                    GetFriendResp resp = (GetFriendResp)recvData.message;
                    if (resp.errorCode != NetConstant.SUCCESS_STATU)
                    {
                        if (m_showFriendScene)
                        {
                            // Error toasts appear only for a visible friend request; silent
                            // requests fail without a message.
                            Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
                        }
                    }
                    else
                    {
                        // Friend data is stored on every success, silent or not.
                        FriendData.getInstance().FreeNum = resp.freeNum;
                        FriendData.getInstance().FriendList = resp.friendInfoList;
                        FriendData.getInstance().ExchangeRosesList = resp.rewardGoodsList;
                        if (m_showFriendScene)
                        {
                            // Loads FriendScene only for a visible request.
                            CommonFunc.LoadNewLevel("FriendScene");
                        }
                    }
                    break;
                }
            default:
                // Failures are always logged; a toast appears only for a visible request.
                Debug.LogError("GetFriend Error");
                if (m_showFriendScene)
                {
                    Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
                }
                break;
        }
    }

	public void request_TimingOperateReq()
	{
		TimingOperateReq timingOperateReq = new TimingOperateReq();
	    timingOperateReq.id = UserData.GetInstance().GetPlayerInfoId();
	    timingOperateReq.token = UserData.GetInstance().GetPlayerInfoToken();
	    // Sends the slient flag set to true.
	    timingOperateReq.slient = true;
	    NetWorkManager.getInstance().sendRequest(20,
	        timingOperateReq, response_TimingOperateResp);
	}

	public void response_TimingOperateResp(JR_NetContants.MessageError errorType, JR_Message recvData)
	{
		switch (errorType)
	    {
	        case JR_NetContants.MessageError.None:
	            {
	            TimingOperateResp resp = (TimingOperateResp)recvData.message;
	            if (resp.errorCode == NetConstant.SUCCESS_STATU)
	            {
					foreach (TimingOperInfo item in resp.timingOperInfoList)
					{
						// Only entries with OperType 1 are applied. Their num is narrowed to short
						// and written as the player's physical value.
						if (item.OperType == 1)
						{
							UserData.GetInstance().GetPlayerInfo().physical = (short)item.num;
						}
					}
					// Updated only when the request succeeds.
					DoubleDiamondData.getInstance().setDoubleDiamondDesc(resp.doubleDiamondInfo);
	            }
	            break;
	            }
            default:
            {
                break;
            }
	    }
	}

	/// <summary>
	/// Sent only on the first load.
	/// </summary>
	private void request_GoodsTradeInfoReq()
	{
		GoodsTradeInfoReq goodsTradeInfoReq = new GoodsTradeInfoReq();
		goodsTradeInfoReq.id = UserData.GetInstance().GetPlayerInfoId();
	    goodsTradeInfoReq.token = UserData.GetInstance().GetPlayerInfoToken();
	    NetWorkManager.getInstance().sendRequest(11,
	        goodsTradeInfoReq, response_GoodsTradeInfoResp);
	}
	
	private void response_GoodsTradeInfoResp(JR_NetContants.MessageError errorType, JR_Message recvData)
	{
	    switch (errorType)
	    {
	        case JR_NetContants.MessageError.None:
	            {
	            	GoodsTradeInfoResp resp = (GoodsTradeInfoResp)recvData.message;
	            	
					if (resp.errorCode == NetConstant.SUCCESS_STATU)
					{
						// On success the list replaces FriendData's goods trade info.
						FriendData.getInstance().GoodsTradeInfoList = resp.goodsTradeInfoList;
					}
	                break;
	            }
	        default:
	            // Errors are logged only; nothing is shown to the player.
	            Debug.LogError("GoodsTradeInfo Error");
	            break;
	    }
	}
}
