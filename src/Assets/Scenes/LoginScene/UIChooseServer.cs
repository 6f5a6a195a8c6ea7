/*
 * Drives the login-scene server picker: it connects the bootstrap network slots, asks for the zone
 * list, builds one button per zone and then picks a zone automatically or on click. Picking a zone
 * registers that zone's game modules on network slots 20, 21 and 11 and starts either a token
 * exchange or a login request. Every reply comes back through onNetworkResponse, which chains the
 * token exchange into login and login into the existing-player view, the new-player button or a
 * merge-zone dialog. The m_needCreateRole and m_needChoosePlant flags set by the login reply
 * decide where onStartGameClick goes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIChooseServer : MonoBehaviour {

	/// <summary>
	/// Shows the chosen zone; it stays hidden until loginGame fills it in.
	/// </summary>
	public UIRecentServer           UI_SelectServer;
	public UIGrid                   UI_ServerListParent;
	/// <summary>
	/// Holds the zone buttons; each button's list index is its position in m_serverList.
	/// </summary>
	public MenuGroup                UI_ServerListMenuGroup;
	public UILoginUserInfoWidget    UI_UserInfo;
	public GameObject               UI_NewTourButton;

	public UILabel m_continueGame;
	public UILabel m_currentServerSelect;
	public UILabel m_server_list;
	public UILabel m_newTourTip;
	public UILabel m_newTour;

	[SerializeField]
	[HideInInspector]
	public LoginSceneManager SceneManager;

	/// <summary>
	/// Null until a successful GetZoneServerResp, so ShowServerList, LoginToRecentServer and the
	/// selection methods must not run before that reply.
	/// </summary>
	private List<ZoneServer>	m_serverList;
	/// <summary>
	/// The selected zone. The selection paths set it, and loginGame, SendLoginGameReq and
	/// showMergeZone read it.
	/// </summary>
	private ZoneServer			m_CurrectServer;
	/// <summary>
	/// Set only by a successful LoginGameResp, and read by onStartGameClick.
	/// </summary>
	private bool				m_needCreateRole; 
	/// <summary>
	/// Maintenance text from the zone-list reply, shown whenever a zone with iconId 0 is picked.
	/// </summary>
	private string				m_maintainDesc = string.Empty;
	/// <summary>
	/// Static, so its value outlives this object. Each successful login reply overwrites it, and
	/// onStartGameClick hands it on.
	/// </summary>
	public static List<ChoosePlantInfo>   m_choosePlantInfoList;
	private bool				m_needChoosePlant;
	// Use this for initialization
	void Start()
	{
		// Hides the player panels and the selected-server widget, which stay hidden until a zone
		// is chosen and login replies.
		UI_UserInfo.gameObject.SetActive(false);
		UI_NewTourButton.SetActive(false);
		UI_SelectServer.gameObject.SetActive(false);
		// Resets the selected-server widget to zone id -1 with no name before any zone is known.
		UI_SelectServer.setServerInfo(-1 ,string.Empty , false, 1);
		m_needCreateRole = false;
		m_needChoosePlant = false;
		// Registers this layer here and removes it again in OnDestroy.
		LayerManager.getInstance().addLayer(gameObject);
		requireServerList();
		m_continueGame.text = StringInfo.getString (StringInfo.STR_CONTINUE_GAME);
		m_currentServerSelect.text = StringInfo.getString (StringInfo.STR_CURRENT_SERVER_SELECT);
		m_server_list.text = StringInfo.getString (StringInfo.STR_SERVER_LIST);
		m_newTourTip.text = StringInfo.getString (StringInfo.STR_NEW_TOUR_TIP);
		m_newTour.text = StringInfo.getString (StringInfo.STR_NEW_TOUR);
	}
	
	void OnDestroy () {
		LayerManager.removeLayer(gameObject);
	}

	/// <summary>
	/// Registers slot 0 for the zone-list request. Dev builds use a different host and port. Slot
	/// 10 is added and connected only on iPhone, OS X player and OS X editor.
	/// </summary>
	private void requireServerList() {
		TaltaNex.Network.JR_NetworkManager networkManager = TaltaNex.Network.JR_NetworkManager.getInstance();
		if (PlatformData.getInstance().isDevBuild()) {
				networkManager.addServer (0, "dev.example",8011,
					false, TaltaNex.Network.JR_NetContants.ConnectionType.HTTP , CommonFunc.OnNetworkErr);  

				if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer
				|| Application.platform == RuntimePlatform.OSXEditor) {
					TaltaNex.Network.JR_NetworkManager.getInstance().addServer 
						(10, "dev.example",6900, 
						false, TaltaNex.Network.JR_NetContants.ConnectionType.HTTP, CommonFunc.OnNetworkErr);
				}
		} else {
			networkManager.addServer (0, "dns.example", 8010,
				false, TaltaNex.Network.JR_NetContants.ConnectionType.HTTP , CommonFunc.OnNetworkErr); 
			
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer 
			    || Application.platform == RuntimePlatform.OSXEditor) {
				TaltaNex.Network.JR_NetworkManager.getInstance().addServer 
					(10, "pay.example", 6900, 
					false, TaltaNex.Network.JR_NetContants.ConnectionType.HTTP, CommonFunc.OnNetworkErr);
			}
		}

		// Slot 0 must be connected before the zone-list request below is sent on it.
		networkManager.connectServer (0);

		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer
				|| Application.platform == RuntimePlatform.OSXEditor) {
			
			networkManager.connectServer (10);
			}
		// No player exists yet, so the request carries id 0 and an empty token. The waiting
		// spinner shown below is hidden by the reply handler.
		GetZoneServerReq request = new GetZoneServerReq();
		request.gameId = PlatformData.getInstance().getVersionCode();
		request.terminalInfo = PlatformData.getInstance().getTerminalInfo();
		request.id = 0;
		request.token = string.Empty;
		NetWorkManager.getInstance().sendRequest(0, request , onNetworkResponse);

		Waiting.ShowWaiting();
	}

	// 登录到最近登录成功的服务器
	private void LoginToRecentServer()
	{
		// Looks up the last zone this third-party account logged into, and returns null if none
		// was stored.
		user_server server = PersistenceUserData.GetInstance().GetRecentServerByThirdPartId(UserAccountData.GetInstance().GetThirdPartUserId());
		if (server != null)
		{
			// Linear search by zoneId, and the first match wins. For example, a stored zone 5 in
			// the list [3, 5] selects index 1.
			for(int i = 0; i < m_serverList.Count; i++)
			{
				ZoneServer zone = m_serverList[i] as ZoneServer;
				if (zone.zoneId == server.zone_id)
				{
					m_CurrectServer = m_serverList[i];
					UI_ServerListMenuGroup.SetNewSelectItem(i);
					// A zone with iconId 0 counts as under maintenance. The panels are hidden, the
					// maintenance text is shown and nothing logs in, and there is no fallback to
					// another zone.
					if (m_CurrectServer.iconId == 0)
					{
						if (UI_UserInfo.gameObject.activeSelf) 
						{
							UI_UserInfo.gameObject.SetActive(false);
						}
						if (UI_NewTourButton.activeSelf) 
						{
							UI_NewTourButton.SetActive(false);
						}
						Toast.showToast(m_maintainDesc, ToastConfig.ToastShowLength.minddleLen);
						return ;
					}
					loginGame();
					return ;
				}
			}
			// 未存储该服务器或者列表里不存在该服务器，登录第一个服务器
			if (m_serverList.Count > 0)
			{
				OnServerItemSelectByIdx(0);
			}
		}else
		{
			if (m_serverList.Count > 0)
			{
				OnServerItemSelectByIdx(0);
			}
		}

	}



	/// <summary>
	/// Each button calls OnServerItemSelect by name through UIButtonMessage. Its MenuGroupItem
	/// index is used to index back into m_serverList, so the list must not be reordered after this.
	/// </summary>
	void ShowServerList() {
		for (int i = 0; i < m_serverList.Count; i ++) {
			GameObject serverItem = CommonFunc.CreateGameObjectByPath("Prefab/LoginScene/ServerListItem",UI_ServerListParent.transform , new Vector3(0,0, -100));

			UIServerBtnWidget serverWidget = serverItem.GetComponent<UIServerBtnWidget>();
			serverWidget.setServerInfo(m_serverList[i].zoneId, m_serverList[i].zoneName, m_serverList[i].iconId);
			serverItem.GetComponent<UIButtonMessage>().target = gameObject;
			serverItem.GetComponent<UIButtonMessage>().functionName = "OnServerItemSelect";
			MenuGroupItem item = serverItem.GetComponent<MenuGroupItem>();
			item.m_menuGroup = UI_ServerListMenuGroup;
			item.m_index = i;

			UI_ServerListMenuGroup.m_MenuGroup.Add(serverItem);
		}

		// Asks the grid to lay out the new buttons on its next update.
		UI_ServerListParent.repositionNow = true;

		// For tencent or direct accounts without a third-party id, this connects the first zone's
		// modules and exchanges a token without choosing a zone. The exchange reply may then
		// supply the id and call LoginToRecentServer. Other accounts pick a zone right away.
		if (JNIHelper.getInstance().GetThirdPartType() == ThirdPartPlatformDef.tencent
		    	|| JNIHelper.getInstance().GetThirdPartType() == ThirdPartPlatformDef.direct)
		{
			Debug.Log("UserAccountData.getInstance().getThirdPartUserId()：{" + UserAccountData.GetInstance().GetThirdPartUserId() + "}" + (UserAccountData.GetInstance().GetThirdPartUserId() == string.Empty));
			if ((UserAccountData.GetInstance().GetThirdPartUserId() == string.Empty) || (UserAccountData.GetInstance().GetThirdPartUserId() == null))
			{
				// Throws if the zone list came back empty.
				m_CurrectServer = m_serverList[0];
				foreach( GameServer gameServer in m_CurrectServer.gameServerList) {
					switch (gameServer.moduleId) {
					case 20 :
						TaltaNex.Network.JR_NetworkManager.getInstance().addServer (
					        20, gameServer.host, gameServer.port , 
							false, TaltaNex.Network.JR_NetContants.ConnectionType.HTTP , CommonFunc.OnNetworkErr);

						TaltaNex.Network.JR_NetworkManager.getInstance().connectServer 
							(20);
						break;
				case 21 :
						TaltaNex.Network.JR_NetworkManager.getInstance().addServer (
					        21, gameServer.host, gameServer.port , 
							false, TaltaNex.Network.JR_NetContants.ConnectionType.HTTP , CommonFunc.OnNetworkErr);
						
						TaltaNex.Network.JR_NetworkManager.getInstance().connectServer 
							(21);
						break;
				case 11 :
						TaltaNex.Network.JR_NetworkManager.getInstance().addServer (
					        11, gameServer.host, gameServer.port , 
							true, TaltaNex.Network.JR_NetContants.ConnectionType.TCP, CommonFunc.OnNetworkErr);

						TaltaNex.Network.JR_NetworkManager.getInstance().connectServer 
							(11);

						// Clears the flag that records whether the chat-room enter message was
						// sent, for the new slot 11 connection.
						ChatroomData.getInstance().m_isSendEnterChatRoom = false;
						break;
					default:
						break;
					}
				}
				ExchangeAppToken();
			}else
			{
				LoginToRecentServer();
			}
		}else {
			LoginToRecentServer();
		}
	}


	/// <summary>
	/// Expects index to be within m_serverList. A maintenance zone stops here, the same as in
	/// LoginToRecentServer.
	/// </summary>
	private void OnServerItemSelectByIdx(int index)
	{
		m_CurrectServer = m_serverList[index];
		if (m_CurrectServer.iconId == 0) {
			if (UI_UserInfo.gameObject.activeSelf) 
			{
				UI_UserInfo.gameObject.SetActive(false);
			}
			if (UI_NewTourButton.activeSelf) 
			{
				UI_NewTourButton.SetActive(false);
			}	
			Toast.showToast (m_maintainDesc, ToastConfig.ToastShowLength.minddleLen);
			return;
		}
		// The empty branch skips saving the recent zone when a tencent or direct account has no
		// third-party id, because there is no key to store it under.
		if (((JNIHelper.getInstance().GetThirdPartType() == ThirdPartPlatformDef.tencent)
		     || (JNIHelper.getInstance().GetThirdPartType() == ThirdPartPlatformDef.direct))
		    && ((UserAccountData.GetInstance().GetThirdPartUserId() == null) || (UserAccountData.GetInstance().GetThirdPartUserId() == string.Empty))) {
		}
		else {
			user_server server = new user_server ();
			server.third_part_id = UserAccountData.GetInstance().GetThirdPartUserId();
			server.zone_id = m_CurrectServer.zoneId;
			PersistenceUserData.GetInstance ().SetRecentServer (server);
		}
		loginGame();
	}

	/// <summary>
	/// Called by name from the server buttons, and resolves the clicked button back to its list
	/// index.
	/// </summary>
	public void OnServerItemSelect(GameObject server) {
		int index = server.GetComponent<MenuGroupItem>().getIndex();
		OnServerItemSelectByIdx(index);
	}
	
	/// <summary>
	/// Shows the chosen zone, records it in UserAccountData and connects its modules before any
	/// request goes out on slot 20.
	/// </summary>
	private void loginGame() {
		UI_SelectServer.gameObject.SetActive(true);
		UI_SelectServer.setServerInfo(m_CurrectServer.zoneId ,m_CurrectServer.zoneName , true, m_CurrectServer.iconId);
		UserAccountData.GetInstance().SetCurrectZoneId(m_CurrectServer.zoneId ,m_CurrectServer.zoneName);

		foreach( GameServer gameServer in m_CurrectServer.gameServerList) {
			switch (gameServer.moduleId) {
			case 20 :
				TaltaNex.Network.JR_NetworkManager.getInstance().addServer (
			        20, gameServer.host, gameServer.port , 
					false, TaltaNex.Network.JR_NetContants.ConnectionType.HTTP , CommonFunc.OnNetworkErr);

				TaltaNex.Network.JR_NetworkManager.getInstance().connectServer 
					(20);
				break;
		case 21 :
				TaltaNex.Network.JR_NetworkManager.getInstance().addServer (
			        21, gameServer.host, gameServer.port , 
					false, TaltaNex.Network.JR_NetContants.ConnectionType.HTTP , CommonFunc.OnNetworkErr);
				
				TaltaNex.Network.JR_NetworkManager.getInstance().connectServer 
					(21);
				break;
		case 11 :
				TaltaNex.Network.JR_NetworkManager.getInstance().addServer (
			        11, gameServer.host, gameServer.port , 
					true , TaltaNex.Network.JR_NetContants.ConnectionType.TCP, CommonFunc.OnNetworkErr);

				TaltaNex.Network.JR_NetworkManager.getInstance().connectServer 
					(11);

				ChatroomData.getInstance().m_isSendEnterChatRoom = false;
				break;
			default:
				break;
			}
		}

		if (JNIHelper.getInstance().GetThirdPartType() == ThirdPartPlatformDef.tencent 
		    || JNIHelper.getInstance().GetThirdPartType() == ThirdPartPlatformDef.direct)
		{
			// For tencent or direct, a joy id of 0 means no exchange has succeeded yet, so one is
			// made first. A non-zero id logs in directly. Other account types always exchange
			// first.
			if (UserAccountData.GetInstance().GetJoyId() == 0){
				ExchangeAppToken();
			}else
			{
				SendLoginGameReq();
			}
		}else {
			ExchangeAppToken();
		}
	}

	/// <summary>
	/// Sent on slot 20, which loginGame or ShowServerList registers first. Its reply continues the
	/// chain in onNetworkResponse.
	/// </summary>
	private void ExchangeAppToken()
	{
		Waiting.ShowWaiting();
		ExchangeAppTokenReq exchangeReq = new ExchangeAppTokenReq();
		exchangeReq.thirdUserId = UserAccountData.GetInstance().GetThirdPartUserId();

		// With a native third-party login the third-party token is the session id. Otherwise the
		// stored app token is used.
		if (TaltaNex.NativeCode.JR_NativeHelper.getInstance().hasThirdLogin()) {
			exchangeReq.thirdSessionId = UserAccountData.GetInstance().GetThirdPartUserToken();
		} else {
			exchangeReq.thirdSessionId = UserAccountData.GetInstance().GetAppToken();
		}
		// The account type and version code are narrowed to byte and Int16 to fit the request
		// fields.
		exchangeReq.loginSource = (byte)UserAccountData.GetInstance().GetThirdPartType();
		exchangeReq.thirdSecurityKey = UserAccountData.GetInstance().GetThirdPartUserSecurityKey();
		exchangeReq.gameId = (Int16)PlatformData.getInstance().getVersionCode();
		exchangeReq.terminalInfo = PlatformData.getInstance().getTerminalInfo();
		NetWorkManager.getInstance().sendRequest(20, exchangeReq , onNetworkResponse);
		
		JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_LOGIN_SERVER_END,"ExchangeAppToken begin");
	}

	/// <summary>
	/// Role creation takes priority over the plant choice. Only when neither flag is set does it go
	/// straight into the game.
	/// </summary>
	void onStartGameClick() {
		PlantSceneStartTabInfo.getInstance().setPlantSceneStartTabInfo(PlantSceneStartTab.poperty);
		ServerChoosePlantInfo.getInstance().setChoosePlantInfoList(m_choosePlantInfoList);
		if (m_needCreateRole) {
			SceneManager.showChooseRole();
			UnityEngine.Object.Destroy(gameObject);
		} else { 
			if (m_needChoosePlant) { 
				SendDemoBattle();
			}else{
				SceneManager.enterGame ();
				UnityEngine.Object.Destroy (gameObject);
			}
		}
	}
	/// <summary>
	/// Plays music 1001, destroys this layer and asks slot 20 for a demo battle using the player id
	/// and token from the login reply.
	/// </summary>
	private void SendDemoBattle()
	{
		JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_PLAY_FIGHT, "GetBattleDemoReq");
		SoundPlayer.getInstance().playBgMusicById(1001);
		UnityEngine.Object.Destroy(gameObject);
		GetBattleDemoReq request = new GetBattleDemoReq();
		request.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
		request.token = UserData.GetInstance().GetPlayerInfoToken();
		NetWorkManager.getInstance().sendRequest(20, request,onNetworkResponse);
	}

	
	/// <summary>
	/// Returns to the first login screen, logs out of the platform and discards the account data.
	/// </summary>
	void onCloseClicked(GameObject item) {
		SceneManager.showInitGame ();
		JNIHelper.getInstance().platformLogout();
		UserAccountData.Destroy();
		UnityEngine.Object.Destroy (gameObject);
	}

	private void showMergeZoneInfo() {
		GameObject go = CommonFunc.CreateGameObjectByPath ("Prefab/Common/AwardInstruction/UIInstructionLayer",
		                                                   null, new Vector3 (0, 0, -2));
		UIInstructionLayer instructionLayer = go.GetComponent<UIInstructionLayer> ();
		// A null or empty merge list gives a centered placeholder message.
		if (MergeZoneData.getInstance().MergeZoneList == null || 
		    MergeZoneData.getInstance().MergeZoneList.Count == 0) {
			instructionLayer.m_contentInCenter = true;
			instructionLayer.SetInfo ("合服信息", "暂无合服信息");
			return;
		}
		string infoDesc = string.Empty;
		// Joins the entries, each followed by a newline. For example, "A" and "B" become "A\nB\n".
		foreach (SimpleString ss in MergeZoneData.getInstance ().MergeZoneList) {
			infoDesc += (ss.m_str + "\n");
		}
		instructionLayer.SetInfo ("合服信息", infoDesc);
	}
	
	/// <summary>
	/// Uses the joy id and token saved from the exchange reply, together with the selected zone, so
	/// ExchangeAppToken must have succeeded earlier.
	/// </summary>
	private void SendLoginGameReq() {
		LoginGameReq request = new LoginGameReq();
		request.id = UserAccountData.GetInstance().GetJoyId();
		request.token = UserAccountData.GetInstance().GetJoyToken();  

		request.gameId = (Int16)PlatformData.getInstance().getVersionCode();
		request.zoneId = m_CurrectServer.zoneId;
		NetWorkManager.getInstance().sendRequest(20, request , onNetworkResponse);
		Waiting.ShowWaiting();
	}

	/// <summary>
	/// Successful replies are dispatched by message code. For failed ones, only the four listed
	/// codes hide the waiting spinner, and any other failure code leaves it shown.
	/// </summary>
	void onNetworkResponse(TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message msg) {
		if (errorType == TaltaNex.Network.JR_NetContants.MessageError.None) {
			switch (msg.head.code) {
			case (int)ControlServerMessageResp.GetZoneServerResp:
			{
				GetZoneServerResp response = (GetZoneServerResp)msg.message;
				if (response.errorCode == 0) {
					// Stores the list first, because ShowServerList and the selection paths index
					// into it.
					m_serverList = response.zoneServerList;
					m_maintainDesc = response.maintainDesc;//维护描述信息
					// Keeps the merge-zone entries globally so showMergeZoneInfo can list them
					// later.
					MergeZoneData.getInstance().MergeZoneList = response.mergeZoneList;	// 存储合服信息
					Waiting.HideWaiting ();
					ShowServerList();
					JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_GET_THIRD_SERVER_LIST_END,"" + m_serverList.Count);
				} else {
					Toast.showToast (response.errorMessage, ToastConfig.ToastShowLength.longLen);
					JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_GET_THIRD_SERVER_LIST_END,"failed errMsg" + response.errorMessage);
					Waiting.HideWaiting ();
				}
			}
				break;
				case (int)GameServerMessageResp.ExchangeAppTokenResp:{
					Waiting.HideWaiting();
					ExchangeAppTokenResp result = (ExchangeAppTokenResp)msg.message;
					
					// The same app token is stored as the account token and as the player token,
					// and the player token is what SendDemoBattle sends.
					UserAccountData.GetInstance().SetJoyUserAccountData(result.joyId, result.appToken);
					UserData.GetInstance ().SetPlayerInfoToken (result.appToken);

					if (JNIHelper.getInstance().GetThirdPartType() == ThirdPartPlatformDef.tencent
					    || JNIHelper.getInstance().GetThirdPartType() == ThirdPartPlatformDef.direct) {
						if ((UserAccountData.GetInstance().GetThirdPartUserId() == string.Empty) 
						    || (UserAccountData.GetInstance().GetThirdPartUserId() == null)) {
							// Scans the reserved pairs, and a later duplicate key overwrites an
							// earlier one. The account is updated only when both the token and the
							// id are non-empty.
							if (result.reservedParaList.Count > 0) {
								string third_id = string.Empty;
								string token = string.Empty;
								foreach (var parameter in result.reservedParaList)
								{	
									Debug.Log ("parameter.Key =" + parameter.Key);
									if (parameter.Key == "access_token")
									{
										token = parameter.Value;
									}
									else if (parameter.Key == "third_user_id")
									{
										third_id = parameter.Value;
									}
								}
								if ((token != string.Empty) && (third_id != string.Empty))
								{
									UserAccountData.GetInstance().SetThirdPartUserAccountData(third_id, token, string.Empty, 
						                       JNIHelper.getInstance().GetThirdPartType());
								}
							}
							// Returns early, so the log event after the if/else is skipped on this
							// path.
							LoginToRecentServer();
							return;
						}else
						{
							SendLoginGameReq ();
						}
					}else {
						SendLoginGameReq ();
					}
					
					JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_LOGIN_SERVER_END,"LoginGameReq");
				}
				break;
				case (int)GameServerMessageResp.LoginGameResp:	{
					Waiting.HideWaiting();
					LoginGameResp response = (LoginGameResp)msg.message;
					if (response.errorCode == 0) {
						JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_LOGIN_SERVER_END,"Success");
						// A merge-required reply does not store player info. It hides the panels
						// and asks the player to choose which role to keep.
						if (response.needMergeZone == 1) {
							UI_NewTourButton.SetActive(false);
							UI_UserInfo.gameObject.SetActive(false);
							showMergeZoneDialog();
						} else {
							UserData.GetInstance().SetPlayerInfo(response.playerInfo);
							Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@playerId = " + response.playerInfo.playerInfoId);
							GuideManager.getInstance().SetGuideId(response.guideId);
							GuideManager.getInstance().SetLastGuideId(response.has_finish_guide_id);
							// needCreateRole 0 shows the existing player's info. Any other value
							// shows the new-player button and marks that a role must be created.
							if (response.needCreateRole == 0) {
								UI_NewTourButton.SetActive(false);
								UI_UserInfo.gameObject.SetActive(true);
								UI_UserInfo.showUserInfo(response.playerInfo);
								m_needCreateRole = false;
							} else {
								UI_NewTourButton.SetActive(true);
								UI_UserInfo.gameObject.SetActive(false);
								m_needCreateRole = true;
							}
							if (response.needChoosePlant == 0)
							{
								m_needChoosePlant = false;
							}
							else 
							{
								m_needChoosePlant = true;
							}
							m_choosePlantInfoList = response.choosePlantInfoList;
							AutoRefreshConfigData.GetInstance().SetAutoRefreshTime(response.refreshIMSIntervalSecond, response.refreshScrollMsgIntervalSecond,response.refreshPhysicalIntervalSecond);
						}
					} else {
						JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_LOGIN_SERVER_END,"LoginGameResp" + response.errorCode);
						UI_NewTourButton.SetActive(false);
						UI_UserInfo.gameObject.SetActive(false);
						Toast.showToast (response.errorMessage, ToastConfig.ToastShowLength.longLen);
					}
				}
				break;
				case (int)GameServerMessageResp.GetBattleDemoResp:
				{
					Waiting.HideWaiting();
					GetBattleDemoResp response = (GetBattleDemoResp)msg.message;
					if (response.errorCode == 0) {
						// The demo battle starts with empty advance lists on both sides before its
						// scene loads.
						BattleProcess.getInstance().setPKInfo(response.pkInfo, new List<PkAdvanceNumInfo>(), new List<PkAdvanceNumInfo>());
						JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_PLAY_FIGHT, "GetBattleDemoResq Suc");
						Application.LoadLevel("BattleDemoScene");
					} else {
						JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_PLAY_FIGHT, "GetBattleDemoResqError" + response.errorCode);
						Toast.showToast(response.errorMessage, ToastConfig.ToastShowLength.minddleLen);
					}
				}
				break;
			}
		} else {
			switch (msg.head.code) {
			case 100099:	{
				// This error code also hides both panels, the same as a failed login.
				UI_NewTourButton.SetActive(false);
				UI_UserInfo.gameObject.SetActive(false);
				Waiting.HideWaiting();
				break;
			}
			case 121600:{
				Waiting.HideWaiting();
				break;
			}
			case 198001:{
				Waiting.HideWaiting();
				break;
			}
			case 122013:
			{
				Waiting.HideWaiting();
				break;
			}
			}
		}
	}

	/// <summary>
	/// The left button calls showMergeZone by name and the right button only closes the dialog.
	/// Both button backgrounds get an x scale of 120, keeping the left background's y and z.
	/// </summary>
	void showMergeZoneDialog() {
		string desc = "角色所在的服务器已经合服，请进入选择需要保留的角色。";

		DialogBtnDefine leftBtn = new DialogBtnDefine();
		leftBtn.BtnText = StringInfo.getString("进入选择");
		leftBtn.ClickBtnListener = gameObject;
		leftBtn.ClickFuncName = "showMergeZone";
		leftBtn.closeDialog = true;

		DialogBtnDefine rightBtn = new DialogBtnDefine();
		rightBtn.BtnText = StringInfo.getString("返回服务器");
		rightBtn.ClickBtnListener = gameObject;
		rightBtn.ClickFuncName = null;
		rightBtn.closeDialog = true;

		DialogText dialog = DialogManager.showTwoBtnTextCommonDialog(desc, leftBtn, rightBtn);

		Vector3 oriPos = dialog.UI_TwoBtn_Left.transform.FindChild("Background").transform.localScale;
		double width = 120;
		Vector3 changePos = new Vector3((float)width, oriPos.y, oriPos.z);
		dialog.UI_TwoBtn_Left.transform.FindChild("Background").transform.localScale = changePos;
		dialog.UI_TwoBtn_Right.transform.FindChild("Background").transform.localScale = changePos;
	}

	void showMergeZone() {
		SceneManager.showMergeZone(m_CurrectServer.zoneId);
		// Hides this object instead of destroying it, so the picker still exists after the merge
		// screen.
		gameObject.SetActive(false);
	}
}
