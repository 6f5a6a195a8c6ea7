/*
 * Drives the login scene. It starts either platform login or the account login and register
 * screens, then opens server choice, role choice or the merge-zone screen as prefabs, and finally
 * sends the game-init request. Platform login is asynchronous: showPlatformLogin raises a flag,
 * and Update polls the native helper's status each frame until it reports success or failure.
 * Every screen it spawns receives this manager through its SceneManager field, so that screen can
 * call back here for the next step. The login and register objects are kept so that showServerList
 * can destroy them.
 */
using UnityEngine;
using System.Collections.Generic;
using TaltaNex.Network;

/// 用户登录场景
public class LoginSceneManager : MonoBehaviour {

    public InitGame UI_InitGame;

    private GameObject  userLoginObj;
    private GameObject  userRegisterObj;
    /// <summary>
    /// True only between showPlatformLogin and the frame on which Update sees a final status; while
    /// it is false, Update does nothing.
    /// </summary>
    private bool  m_WaitingPlatformLogin = false;
    private List<ChoosePlantInfo> m_PlantInfoList;


	void Awake()
	{
        // The native helper is initialised in Awake so it is ready before any login call.
        JNIHelper.getInstance().Init();
        m_WaitingPlatformLogin = false;
	}

    public void showInitGame()
    {
        UI_InitGame.gameObject.SetActive(true);
        UI_InitGame.ShowLoginBtn();
    }

    /// 显示平台登录界面
    public void showPlatformLogin()
    {
        JNIHelper.getInstance().platformLogin();
        Waiting.ShowWaiting();
        m_WaitingPlatformLogin = true;
    }

    /// 显示用户登录界面
    public void showUserLogin()
    {
        // Screens are created without a parent at (0,10,0); the stored object lets showServerList
        // remove it later.
        userLoginObj = CommonFunc.CreateGameObjectByPath ("Prefab/LoginScene/UserLogin",null,new Vector3(0,10,0));
        UserLogin loginLayer = userLoginObj.GetComponent<UserLogin>(); 
        loginLayer.SceneManager = this;
    }

    /// 显示用户注册界面
    public void showUserRegister()
    {
        userRegisterObj = CommonFunc.CreateGameObjectByPath ("Prefab/LoginScene/Register",null,new Vector3 (0, 10, 0));
        UIRegister loginLayer = userRegisterObj.GetComponent<UIRegister> ();
        loginLayer.SceneManager = this;
    }

    /// 显示服务器列表
    public void showServerList()
    {
        // Unity's object truth test is false both for a field that was never set and for an object
        // already destroyed, so these calls are skipped when the screen was never opened.
        if (userLoginObj) {
            GameObject.Destroy (userLoginObj);
        }

        if (userRegisterObj) {
            GameObject.Destroy (userRegisterObj);
        }

        GameObject layer = CommonFunc.CreateGameObjectByPath ("Prefab/LoginScene/ChooseServer", null, new Vector3 (0, 10, 0));
        UIChooseServer serverLayer = layer.GetComponent<UIChooseServer>();
        serverLayer.SceneManager = this;
    }

    /// 显示选择主角界面
    public void showChooseRole()
    {
        GameObject layer = CommonFunc.CreateGameObjectByPath ("Prefab/LoginScene/ChooseRole", null, new Vector3 (0, 10, 0));
        UINewRole rolelayer = layer.GetComponent<UINewRole> ();
        rolelayer.SceneManager = this;
    }

    /// 显示合服界面
    public void showMergeZone(int zoneId)
    {
        GameObject layer = CommonFunc.CreateGameObjectByPath ("Prefab/LoginScene/MergeZone/MergeZone", null, new Vector3 (0, 10, 0));
        MergeZoneLayer MergeLayer = layer.GetComponent<MergeZoneLayer>();
        MergeLayer.SceneManager = this;
        // The zone id is assigned right after instantiation. MergeZoneLayer reads it in Start,
        // which Unity runs later, before the layer's first frame, so the merge request uses this
        // value.
        MergeLayer.m_zoneId = zoneId;
    }

    /// 进入游戏
    public void enterGame()
    {
        // The three timed tasks take their periods from AutoRefreshConfigData, which
        // MergeZoneLayer fills from the merge response on that path.
        CommonFunc.SendGameInitReq (new JR_NetworkManager.ResponseDelegate (onNetworkResponse));
        TimeTaskManager.getInstance().addTask<PhysicalTimeTask>(AutoRefreshConfigData.GetInstance().GetAutoRefreshPhysicalSecond());
        TimeTaskManager.getInstance().addTask<MailAndNoticeTimeTask>(AutoRefreshConfigData.GetInstance().GetAutoRefreshMailSecond());
        TimeTaskManager.getInstance().addTask<ScrollMsgTimeTask>(AutoRefreshConfigData.GetInstance().GetAutoRefreshScrollMsgSecond());
        Waiting.ShowWaiting ();
    }

    void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
	{
		// Responses are told apart by header code and cast to the matching payload type, and any
		// other code is ignored. Only a non-response outcome hides the waiting indicator here.
		if (errorType == JR_NetContants.MessageError.RESPONSE) {
            if (msg.head.code == 221607) {
                GetPlayerGameInitialInfoResp gameInitInfo = (GetPlayerGameInitialInfoResp)msg.message;
                CommonFunc.SetGetPlayerGameInitialInfoResp(gameInitInfo);
            } else if (msg.head.code == 221165) {
                GetPlayerGameInitialAddInfoResp getPlayerGameInitialAddInfoResp = (GetPlayerGameInitialAddInfoResp)msg.message;
                CommonFunc.SetGetPlayerGameInitialAddInfoResp(getPlayerGameInitialAddInfoResp);
            }
		} else {
			Waiting.HideWaiting ();
		}
	}

    // 轮询判断是否平台登录获取信息成功
    void Update()
    {
        if (m_WaitingPlatformLogin)
        {
            // Status 34 is handled as success and 33 as failure. Any other value leaves the flag
            // set, so polling continues on the next frame.
            int loginStatus = JNIHelper.getInstance().getLoginStatus();
            switch (loginStatus)
            {
                case 34:
                    JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_THIRD_LOGIN_END, "success");
                    m_WaitingPlatformLogin = false;
                    Waiting.HideWaiting();
                    showServerList();
                    // On success the start button is hidden while the server list opens; on
                    // failure the login button is shown again.
                    UI_InitGame.UI_StartGameBtn.gameObject.SetActive(false);
                    break;
                case 33:
                    JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_THIRD_LOGIN_END, "failed");
                    m_WaitingPlatformLogin = false;
                    Waiting.HideWaiting();
                    UI_InitGame.ShowLoginBtn();
                    break;
            }
        }
    }

    /// 用户登录成功,保存信息
    public void userLoginDidSuccessed(int userId, string token, string appToken)
    {
        UserAccountData.GetInstance().SetAppToken(appToken);
        // The numeric user id is stored as a string, together with the token, an empty string and
        // 1, before the server list opens.
        UserAccountData.GetInstance().SetThirdPartUserAccountData(userId.ToString(),token, string.Empty, 1);
        showServerList();
    }
}
