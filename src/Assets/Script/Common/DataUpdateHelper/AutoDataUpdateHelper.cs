/*
 * Refreshes client-side data stores in the background after the server signals a change. A caller
 * passes an update tag to addAutoUpdateEvent or addBgUpdateEvent. For most tags the matching store
 * is marked DIRTY and a fetch request carrying the player's id and token is sent, with
 * onNetworkResponse registered as the callback. onNetworkResponse matches each reply by its
 * message code, writes the payload into the store and marks it CLEAN, or marks it REFRESH_FAILED
 * when the server reports an error. One component instance is reached through getInstance and
 * cached in a static field that OnDestroy clears.
 */
using UnityEngine;
using TaltaNex.Network;

public class AutoDataUpdateHelper : MonoBehaviour {
  /// <summary>
  /// Cached component; null until the first getInstance call, and null again after this component
  /// is destroyed.
  /// </summary>
  private static AutoDataUpdateHelper m_Instance = null;
  void Awake()
  {
  }

  /// <summary>
  /// Returns the cached component, or takes it from the GameObject returned by
  /// CommonFunc.CreateGameLogic when none is cached. If that object has no AutoDataUpdateHelper,
  /// GetComponent yields null, nothing is cached, and the next call tries again.
  /// </summary>
  public static AutoDataUpdateHelper getInstance()
  {
    if(m_Instance == null)
      {
	GameObject go = CommonFunc.CreateGameLogic();
	m_Instance = go.GetComponent<AutoDataUpdateHelper>();
      }
    return m_Instance;
  }
    
  void OnDestroy()
  {
    // Clearing the static reference makes the next getInstance look up a fresh component instead
    // of returning a destroyed one.
    m_Instance = null;
  }

  // 数据更新成功后会增加一个自动更新的一个tag
  public void addAutoUpdateEvent(int responseCode, int updateTag)
  {
    // A response code of 1 suppresses the refresh; any other code passes the tag on unchanged.
    if(responseCode == 1)return;
    addBgUpdateEvent(updateTag);
  }
	
    // 后台自动更新
  public void addBgUpdateEvent(int updateTag)
	{
		// Tags 1, 2, 3, 4 and 11 mark their store DIRTY before sending, so readers see a pending
		// refresh until the reply sets CLEAN or REFRESH_FAILED. Tags 105 and 106 send requests
		// without touching any state. Tags 5 and 10 only update local flags, and any other tag
		// does nothing.
		switch(updateTag)
		{
			case 3:	//魔法阵
				WarehouseMagicData.GetInstance().SetDataState(DataConfig.DATA_STATE.DIRTY);
				GetRepositoryMagicReq getRepositoryMagicReq = new GetRepositoryMagicReq ();
				getRepositoryMagicReq.id = UserData.GetInstance().GetPlayerInfoId();
				getRepositoryMagicReq.token = UserData.GetInstance().GetPlayerInfoToken();
			  // Every request here is sent with the same first argument, 20, and the same
			  // callback, so replies are told apart later only by their message code.
			  NetWorkManager.getInstance().sendRequest(20,
								       getRepositoryMagicReq,
								       new JR_NetworkManager.ResponseDelegate(onNetworkResponse)
								       );
				break;
			case 4:	//材料
				WarehouseMaterialData.GetInstance().SetDataState(DataConfig.DATA_STATE.DIRTY);
				GetRepositoryMaterialReq getRepositoryMaterialReq = new GetRepositoryMaterialReq ();
				getRepositoryMaterialReq.id = UserData.GetInstance().GetPlayerInfoId();
				getRepositoryMaterialReq.token = UserData.GetInstance().GetPlayerInfoToken();
				NetWorkManager.getInstance().sendRequest(20,
								       getRepositoryMaterialReq,
								       new JR_NetworkManager.ResponseDelegate(onNetworkResponse)
								       );
				break;
			case 1:
				UserData.GetInstance().SetDataState(DataConfig.DATA_STATE.DIRTY);
				GetPlayerInfoReq getPlayerInfoReq = new GetPlayerInfoReq();
				getPlayerInfoReq.id = UserData.GetInstance().GetPlayerInfoId();
				getPlayerInfoReq.token = UserData.GetInstance().GetPlayerInfoToken();
				NetWorkManager.getInstance().sendRequest(20,
									 getPlayerInfoReq,
									 new JR_NetworkManager.ResponseDelegate(onNetworkResponse)
									 );
				break;
			case 2:
				SpriteHouseData.GetInstance().SetDataState(DataConfig.DATA_STATE.DIRTY);
				GetElvesHouseListReq getElvesHouseListReq = new GetElvesHouseListReq();
				getElvesHouseListReq.id = UserData.GetInstance().GetPlayerInfoId();
				getElvesHouseListReq.token = UserData.GetInstance().GetPlayerInfoToken();
				NetWorkManager.getInstance().sendRequest(20,
									 getElvesHouseListReq,
									 new JR_NetworkManager.ResponseDelegate(onNetworkResponse)
									 );
				break;
			case 105:
				GetMailListReq getMailListReq = new GetMailListReq ();
				getMailListReq.id = UserData.GetInstance ().GetPlayerInfoId ();
				getMailListReq.token = UserData.GetInstance ().GetPlayerInfoToken ();
				// slient is set to true for the mail and announcement requests only, not for the
				// store refreshes above.
				getMailListReq.slient = true;
				// Requests mail of every category rather than a single tag.
				getMailListReq.type = (int)MAIL_TAG.ALL;
			  NetWorkManager.getInstance().sendRequest(20,
			                            getMailListReq,
			                            new JR_NetworkManager.ResponseDelegate (onNetworkResponse)
							       );
				break;
			case 106:
				GetNewEditionAnnouncementReq annoucementReq = new GetNewEditionAnnouncementReq();
				annoucementReq.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
				annoucementReq.token = UserData.GetInstance().GetPlayerInfoToken();
				annoucementReq.slient = true;
				NetWorkManager.getInstance().sendRequest(20,
									 annoucementReq,
									 new JR_NetworkManager.ResponseDelegate(onNetworkResponse)
									 );
				break;
			case 5:
				// A full warehouse needs no fetch: the player is warned with a toast and the
				// warehouse flag is raised.
				Toast.showToast(StringInfo.getString(StringInfo.STR_WAREHOUSE_FULL), ToastConfig.ToastShowLength.minddleLen);
				WarehouseTempleteData.GetInstance().showFlag(true);
				break;
			case 10:
				// Raises the activity flags for claimable awards and the main-menu activity
				// marker; no request is sent.
				ActivityData.getInstance().SetShowCanReceiveAwardFlag(ActivityData.HAVE_FLAG);
				ActivityData.getInstance().SetShowMainMenuActivityFlag();
				break;
			case 11:
				UICutGemDataManager.GetInstance().SetDataState(DataConfig.DATA_STATE.DIRTY);
				GetPlayerGemReq getPlayerGemReq = new GetPlayerGemReq();
				getPlayerGemReq.id = UserData.GetInstance().GetPlayerInfoId();
				getPlayerGemReq.token = UserData.GetInstance().GetPlayerInfoToken();
				NetWorkManager.getInstance().sendRequest(20,
					getPlayerGemReq,
					new JR_NetworkManager.ResponseDelegate(onNetworkResponse)
					);
				break;
			default:
				break;
		}
	}

  /// <summary>
  /// Callback for every request sent by addBgUpdateEvent. Replies are ignored unless the transport
  /// reports NET_OK. Each handled case then stores the payload and moves its store to CLEAN on
  /// STATUS_SUCCESS, or to REFRESH_FAILED otherwise. Codes with no case fall to default and change
  /// nothing.
  /// </summary>
  void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
    {
      if(errorType == JR_NetContants.MessageError.NET_OK)
	{
	  switch(msg.head.code)
	    {
	    // The unlocked grid count is written before the lists, and the state becomes CLEAN only
	    // after both are stored.
	    case (int)AgentClass.WAREHOUSE_REQ.WAREHOUSE_GET_REPOSITORY_MAGIC_RESPONSE_TAG:
	      GetRepositoryMagicResp getRepositoryMagicResp = msg.message as GetRepositoryMagicResp;
	      if(getRepositoryMagicResp.errorCode == (int)GAME_STATUS_CODE.STATUS_SUCCESS)
		{
		  WarehouseMagicData.GetInstance().SetUnlockGridsNum(getRepositoryMagicResp.unlockGridsNum);
		  WarehouseMagicData.GetInstance().SetPlayerPackageAndMagicList(getRepositoryMagicResp.magicInfoList, getRepositoryMagicResp.playerPackageInfoList);
		  WarehouseMagicData.GetInstance().SetDataState(DataConfig.DATA_STATE.CLEAN);
		}
	      else
		{
		  WarehouseMagicData.GetInstance().SetDataState(DataConfig.DATA_STATE.REFRESH_FAILED);
		}
	      break;
	    case (int)AgentClass.WAREHOUSE_REQ.WAREHOUSE_GET_REPOSITORY_MATERIP_RESPONSE_TAG:
	      GetRepositoryMaterialResp getRepositoryMaterialResp = msg.message as GetRepositoryMaterialResp;
	      if(getRepositoryMaterialResp.errorCode == (int)GAME_STATUS_CODE.STATUS_SUCCESS)
		{
		  WarehouseMaterialData.GetInstance().SetUnlockGridsNum(getRepositoryMaterialResp.unlockGridsNum);
		  WarehouseMaterialData.GetInstance().SetPlayerMaterialList(getRepositoryMaterialResp.materialInfoList);
		  WarehouseMaterialData.GetInstance().SetDataState(DataConfig.DATA_STATE.CLEAN);
		}
	      else
		{
		  WarehouseMaterialData.GetInstance().SetDataState(DataConfig.DATA_STATE.REFRESH_FAILED);
		}
	      break;
	    case (int)AgentClass.USER_REQ.GET_PLAYER_INFO_RESP:
	      GetPlayerInfoResp getPlayerInfoResp = msg.message as GetPlayerInfoResp;
	      if(getPlayerInfoResp.errorCode == (int)GAME_STATUS_CODE.STATUS_SUCCESS)
		{
		  UserData.GetInstance().SetPlayerInfo(getPlayerInfoResp.playerInfo);
		  UserData.GetInstance().SetDataState(DataConfig.DATA_STATE.CLEAN);
		  // Double-diamond info arrives in the same reply as the player info and is updated
		  // alongside it.
		  DoubleDiamondData.getInstance().setDoubleDiamondDesc(getPlayerInfoResp.doubleDiamondInfo);
		}
	      else
		{
		  UserData.GetInstance().SetDataState(DataConfig.DATA_STATE.REFRESH_FAILED);
		}
	      break;
	    case (int)AgentClass.PLANT_REQ.GET_ELVES_HOUSE_LIST_RESP:
	      GetElvesHouseListResp getElvesHouseListResp = msg.message as GetElvesHouseListResp;
	      if(getElvesHouseListResp.errorCode == (int)GAME_STATUS_CODE.STATUS_SUCCESS)
		{
		  SpriteHouseData.GetInstance().SetPlayerPlantList(getElvesHouseListResp.plantInfoList, getElvesHouseListResp.playerPlantGemGridInfoList);
		  SpriteHouseData.GetInstance().setVipPlantList(getElvesHouseListResp.playerPlantVipInfoList);
		  SpriteHouseData.GetInstance().setPlayerPlantAdvanceInfoList(getElvesHouseListResp.playerPlantAdvanceInfoList);
		  SpriteHouseData.GetInstance().SetDataState(DataConfig.DATA_STATE.CLEAN);
		}
	      else
		{
		  SpriteHouseData.GetInstance().SetDataState(DataConfig.DATA_STATE.REFRESH_FAILED);
		}
	      break;
	    case (int)AgentClass.INSTANCES_RESP.INSTANCES_GET_PLAYER_INSTANCES_PROCESS_RESPONSE_TAG:
	      GetPlayerInstancesProcessResp getPlayerInstancesProcessResp = msg.message as GetPlayerInstancesProcessResp;
	      if(getPlayerInstancesProcessResp.errorCode == (int)GAME_STATUS_CODE.STATUS_SUCCESS)
		{
		  UserInstanceData.GetInstance().SetPlayerInstanceStageData(getPlayerInstancesProcessResp.instancesFinishMaxDepthInfoList);
		  UserInstanceData.GetInstance().SetInstancesStageGradeList(getPlayerInstancesProcessResp.instancesStageGradeList);
		  UserInstanceData.GetInstance().SetDataState(DataConfig.DATA_STATE.CLEAN);
		}
	      else
		{
		  UserInstanceData.GetInstance().SetDataState(DataConfig.DATA_STATE.REFRESH_FAILED);
		}
	      break;
		case (int)AgentClass.PLAYERNOTICE_REQ.GET_NEW_EDITION_ANNOUNCEMENT_RESP:
		  // For announcements, mail and gems the state is set CLEAN before the error check, so a
		  // failed reply ends as REFRESH_FAILED and a successful one stays CLEAN.
		  AnnouncementData.getInstance().SetDataState(DataConfig.DATA_STATE.CLEAN);
		  GetNewEditionAnnouncementResp getNewEditionAnnouncementResp = msg.message as GetNewEditionAnnouncementResp;
		  if(getNewEditionAnnouncementResp.errorCode == (int)GAME_STATUS_CODE.STATUS_SUCCESS)
		    {
		      AnnouncementData.getInstance().AddNotice(getNewEditionAnnouncementResp.announcementBannerList, getNewEditionAnnouncementResp.activeAnnouncementList, getNewEditionAnnouncementResp.updateAnnouncementList);
		    }
		  else
		    {
		      AnnouncementData.getInstance().SetDataState(DataConfig.DATA_STATE.REFRESH_FAILED);
		    }
		  break;
		case (int)AgentClass.MAIL_REQ.GET_MAIL_LIST_RESPONSE_TAG:
		  MailData.GetInstance().SetDataState(DataConfig.DATA_STATE.CLEAN);
		  GetMailListResp getMailListResp = msg.message as GetMailListResp;
		  if(getMailListResp.errorCode == (int)GAME_STATUS_CODE.STATUS_SUCCESS)
		    {
		      // New mail is added under the current player id, and then the persisted list for
		      // that player is trimmed.
		      int playerId = UserData.GetInstance().GetPlayerInfo().playerInfoId;
		      MailData.GetInstance().AddMail(getMailListResp.mailList, playerId);
		      // Persisted mail is capped at 30 per player. With 34 stored, 34 - 30 = 4 messages
		      // are deleted; at 30 or fewer nothing is removed.
		      if(PersistenceUserData.GetInstance().GetMailListByPlayerId(playerId).Count > 30)
			{
			  PersistenceUserData.GetInstance().DeleteExcessMailByPlayerId(PersistenceUserData.GetInstance().GetMailListByPlayerId(playerId).Count - 30, playerId);
			}
		    }
		  else
		    {
		      MailData.GetInstance().SetDataState(DataConfig.DATA_STATE.REFRESH_FAILED);
		    }
		  break;
			case (int)AgentClass.GEM_REQ.GET_PLAYER_GEM_REQUEST_RESPONSE_TAG:
				UICutGemDataManager.GetInstance().SetDataState(DataConfig.DATA_STATE.CLEAN);
				GetPlayerGemResp getPlayerGemResp = msg.message as GetPlayerGemResp;
				if(getPlayerGemResp.errorCode == (int)GAME_STATUS_CODE.STATUS_SUCCESS)
				{
						UICutGemDataManager.GetInstance().SetPlayerGemstoneList(getPlayerGemResp.playerGemstoneDetailInfoList);
				}
				else
				{
						UICutGemDataManager.GetInstance().SetDataState(DataConfig.DATA_STATE.REFRESH_FAILED);
				}
					break;
			default:
	      break;
	    }
		}
    }
	
	/// <summary>
	/// Handles a request that failed to go out, keyed by the request code rather than the response
	/// code. Failures of the magic, material, player-info and house-list requests send the player
	/// back to the login scene. Each handled case also sets a REFRESH_FAILED state.
	/// </summary>
	void onNetworkFail(JR_Message sendData)
    {
      switch(sendData.head.code)
	{
	  case (int)(AgentClass.WAREHOUSE_REQ.WAREHOUSE_GET_REPOSITORY_MAGIC_REQUEST_TAG):
	      onQuitClicked();
	      UserInstanceData.GetInstance().SetDataState(DataConfig.DATA_STATE.REFRESH_FAILED);
	      break;
	  case (int)(AgentClass.WAREHOUSE_REQ.WAREHOUSE_GET_REPOSITORY_MATERIAP_REQUEST_TAG):
	      onQuitClicked();
	      UserInstanceData.GetInstance().SetDataState(DataConfig.DATA_STATE.REFRESH_FAILED);
	      break;
	  case (int)(AgentClass.USER_REQ.GET_PLAYER_INFO_REQ):
	      onQuitClicked();
	      UserInstanceData.GetInstance().SetDataState(DataConfig.DATA_STATE.REFRESH_FAILED);
	      break;
	  case (int)(AgentClass.PLANT_REQ.GET_ELVES_HOUSE_LIST_REQ):
	      onQuitClicked();
	      UserInstanceData.GetInstance().SetDataState(DataConfig.DATA_STATE.REFRESH_FAILED);
	      break;
	  case (int)(AgentClass.INSTANCES_RESP.INSTANCES_GET_PLAYER_INSTANCES_PROCESS_REQUEST_TAG):
	      UserInstanceData.GetInstance().SetDataState(DataConfig.DATA_STATE.REFRESH_FAILED);
	      break;
		case (int)(AgentClass.PLAYERNOTICE_REQ.GET_NEW_EDITION_ANNOUNCEMENT_REQUEST_TAG):
		  AnnouncementData.getInstance().SetDataState(DataConfig.DATA_STATE.REFRESH_FAILED);
		  break;
		case (int)(AgentClass.MAIL_REQ.GET_MAIL_LIST_REQUEST_TAG):
		  MailData.GetInstance().SetDataState(DataConfig.DATA_STATE.REFRESH_FAILED);
		  break;
		default:
	      break;
	}
    }
  
    void onQuitClicked()
    {
      CommonFunc.LoadNewLevel("LoginScene");
    }
}
