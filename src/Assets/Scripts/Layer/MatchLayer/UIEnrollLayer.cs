/*
 * Shows the pet-team picker for one match, either for a first enrolment (type 0) or for changing
 * an existing team (any other type). GetPlayerMatchArray must be called first. It registers the
 * layer and requests the player's current match team. The reply builds the PlantArray prefab once,
 * through ShowPlantTeam, and wires PlantArrayChange and SetPlantArray to the array manager.
 * SetPlantArray confirms through a dialog, then sends either the enrol request or the set-team
 * request. All three requests share onNetworkResponse, which dispatches on the reply code, updates
 * the cached isArray state of each plant and, after a successful enrolment, notifies the list
 * layer and destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;
using TaltaNex.Network;

public class UIEnrollLayer :BackDeal
{
	[SerializeField][HideInInspector]
	private UIEnrollMatchListLayer m_enrollMatchListLayer;
	[SerializeField][HideInInspector]
	private GameObject m_plantArray;
	/// <summary>
	/// Guards ShowPlantTeam so the prefab is built only once; OnDisable destroys the prefab and
	/// clears this flag so the next reply rebuilds it.
	/// </summary>
	private bool m_isLoadedPlantArray = false;
	public UILabel m_errTip;
	/// <summary>
	/// Team last confirmed by the server. It is the baseline for IsPlantArrayChange and for
	/// clearing the old team's state after a successful set-team reply.
	/// </summary>
	private List<PlayerArrayInfo> m_playerArrayInfoList;
	private string m_matchId;
	[SerializeField][HideInInspector]
	public ManageOwnedPlant ownedPlantManager;
	[SerializeField][HideInInspector]
	public TeamPlantInfoManager managePlantInfo;
	public Camera m_camera;
	public UILabel m_title;
	/// <summary>
	/// 0 selects enrolment behaviour in SetPlantArray; any other value selects change-team
	/// behaviour with a possible fee.
	/// </summary>
	private int m_plantArrayChangeType;
	public UIButton m_enroll;
	public UILabel m_setPlantArrayButtonName;
	public Transform m_plantArrayParent;
	public UILabel m_arrayTip;
	public UILabel m_powerNum;
	/// <summary>
	/// Fee and currency kind come from the get-team reply; pay type 2 gets the diamond wording in
	/// the confirm text, and any other value gets the gold wording.
	/// </summary>
	private int m_resetPayMoney;
	private int m_resetPayType;
	public GameObject m_array;
	private ManageArrayAndProperty m_manageArrayAndProperty;
	private void Awake()
	{
		BackDealManager.getInstance().Add(this);
	}
	void OnDestroy()
	{
		BackDealManager.getInstance().Del(this);
		// The manager exists only after the first successful get-team reply, so the layer can be
		// destroyed before this was ever set.
		if(m_manageArrayAndProperty != null)
		{
			m_manageArrayAndProperty.m_plantArrayChange -= PlantArrayChange;
		}
		LayerManager.removeLayer(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void Close(GameObject item)
	{
		if(m_manageArrayAndProperty != null)
		{
			// Removing the notify stops the property manager from calling SetPlantArray on a
			// destroyed layer.
			m_manageArrayAndProperty.m_managePlantProperty.removeNotify(SetPlantArray);
		}
		Destroy(gameObject);
	}
	
	public override void DealBackKey()
	{
		Close(null);
	}
	
	public void GetPlayerMatchArray(string matchId, int type, UIEnrollMatchListLayer enrollMatchListLayer, bool autoDepth)
	{
		// With autoDepth false, the layer is registered without the depth change that addLayer
		// applies.
		if (autoDepth)
		{
			LayerManager.getInstance().addLayer(gameObject);
		}
		else
		{
			LayerManager.getInstance().addLayerWithoutChangeDepth(gameObject);
		}
		m_enrollMatchListLayer = enrollMatchListLayer;
		m_matchId = matchId;
		m_plantArrayChangeType = type;
		if(type == 0)
		{
			m_title.text = "参赛宠物";
			m_setPlantArrayButtonName.text = "报名";
		}
		else
		{
			m_title.text = "更换宠物";
			m_setPlantArrayButtonName.text = "出战";
		}
		GetPlayerMatchArrayReq req = new GetPlayerMatchArrayReq();
		req.id = UserData.GetInstance().GetPlayerInfoId();
		req.token = UserData.GetInstance().GetPlayerInfoToken();
		req.matchId = matchId;
		// All three requests pass the same first argument and callback; onNetworkResponse tells
		// the replies apart by msg.head.code and hides the waiting indicator.
		NetWorkManager.getInstance().sendRequest(21,
		                                         req, onNetworkResponse);
        Waiting.ShowWaiting();
	}
	private void SendEnrollMatch()
	{
		EnrollMatchReq req = new EnrollMatchReq();
		req.id = UserData.GetInstance().GetPlayerInfoId();
		req.token = UserData.GetInstance().GetPlayerInfoToken();
		req.matchId = m_matchId;
		// The team is read from the array manager at send time, so it reflects what the player
		// arranged on screen.
		req.palyerArrayInfoList = m_manageArrayAndProperty.m_managePlantArrayEx.getPlantArrayInfo();
		NetWorkManager.getInstance().sendRequest(21,
		                                         req, onNetworkResponse);
        Waiting.ShowWaiting();
	}
	/// <summary>
	/// Called by name from the dialog's ClickFuncName; renaming this method breaks the confirm
	/// button.
	/// </summary>
	private void RealSetPlantArray()
	{
		SendEnrollMatch();
	}
	/// <summary>
	/// Runs when the property manager fires its notify. Enrolment always asks for confirmation. A
	/// change costs a fee only when the set of plants differs from the last confirmed team, and an
	/// unchanged team is saved directly with no dialog.
	/// </summary>
	private void SetPlantArray()
	{
		if(m_plantArrayChangeType == 0)
		{
			DialogBtnDefine okBtnDefine = new DialogBtnDefine();
			okBtnDefine.BtnText = "报  名";
			okBtnDefine.closeDialog = true;
			okBtnDefine.ClickBtnListener = gameObject;
			okBtnDefine.ClickFuncName = "RealSetPlantArray";
			DialogBtnDefine cancelDefine = new DialogBtnDefine();
			cancelDefine.closeDialog = true;
			cancelDefine.BtnText = "取  消";
			DialogManager.showTwoBtnTextCommonDialog("同一个宠物不能同时参加单挑竞技场和综合竞技场，是否确认报名?", okBtnDefine, cancelDefine);
		}
		else
		{
			if(IsPlantArrayChange(m_manageArrayAndProperty.m_managePlantArrayEx.getPlantArrayInfo()))
			{
				DialogBtnDefine okBtnDefine = new DialogBtnDefine();
				okBtnDefine.BtnText = "确  认";
				okBtnDefine.closeDialog = true;
				okBtnDefine.ClickBtnListener = gameObject;
				okBtnDefine.ClickFuncName = "RealChangePlantArray";
				DialogBtnDefine cancelDefine = new DialogBtnDefine();
				cancelDefine.closeDialog = true;
				cancelDefine.BtnText = "取  消";
				
				// Example: a fee of 50 with pay type 2 builds the diamond variant of the prompt
				// with 50 in it.
				string str = "更换出战宠物需要扣除" + m_resetPayMoney;
				if(m_resetPayType == 2)
				{
					str += "钻石,是否更换?";
				}
				else
				{
					str += "金币,是否更换?";
				}
				DialogManager.showTwoBtnTextCommonDialog(str, okBtnDefine, cancelDefine);
			}
			else
			{
				RealChangePlantArray();
			}
		}
	}
	/// <summary>
	/// Also invoked by name from the change dialog; it sends both the team and the current property
	/// slots.
	/// </summary>
	private void RealChangePlantArray()
	{
		SetPlayerMatchArray(m_manageArrayAndProperty.m_managePlantArrayEx.getPlantArrayInfo(),
		                    m_manageArrayAndProperty.m_managePlantProperty.getPlantPropertyInfo());
	}
	void OnDisable()
	{
		if(m_isLoadedPlantArray)
		{
			Destroy(m_plantArray);
			m_isLoadedPlantArray = false;
		}
	}
	private void ShowPlantTeam(List<PlayerArrayInfo> playerArrayInfoList, 
	                           List<SimpleString> availablePlantIdList, List<IllegalPlantInfo> illegalPlantInfoList)
	{
		// Unwraps SimpleString entries into plain ids for the plant lookup.
		List<string> availablePlantIdListEx = new List<string>();
		for(int i = 0;i < availablePlantIdList.Count; i++)
		{
			availablePlantIdListEx.Add(availablePlantIdList[i].m_str);
		}
		if(!m_isLoadedPlantArray)
		{
			m_plantArray = CommonFunc.CreateGameObjectByPath("Prefab/Common/TeamLayer/PlantArray", m_plantArrayParent, new Vector3(0, 0, -200));
			m_manageArrayAndProperty = m_plantArray.GetComponent<ManageArrayAndProperty>();
			m_manageArrayAndProperty.m_array = m_array;
			m_manageArrayAndProperty.m_bottomTip = m_arrayTip.gameObject;
			m_manageArrayAndProperty.mCamera = m_camera;
			// The layout type comes from CurrentEnrollMatchInfo, which the match list sets before
			// opening this layer.
			m_manageArrayAndProperty.m_managePlantArrayEx.initPlantArray(playerArrayInfoList, CurrentEnrollMatchInfo.getInstance().m_plantArrayType);
			m_manageArrayAndProperty.m_plantArrayChange += PlantArrayChange;
			List<PlayerPropertyArray> playerPropertyInfoList = UserInstanceData.GetInstance().GetPlayerProperty();
			
			m_manageArrayAndProperty.m_managePlantProperty.initPlantProperty(playerPropertyInfoList);
			m_manageArrayAndProperty.m_managePlantProperty.addNotify(SetPlantArray);
			List<user_plant> teamPlantInfoList = SpriteHouseData.GetInstance().GetPlayerPlantListByPlantIdList(availablePlantIdListEx);
			//解析玩家阵型信息
			ownedPlantManager = m_plantArray.GetComponentInChildren<ManageOwnedPlant>();
			// The owned-plant list only gets plants whose ids the server marked as available;
			// illegal plants are passed separately.
			ownedPlantManager.initOwnedPlant(teamPlantInfoList, illegalPlantInfoList, playerArrayInfoList, playerPropertyInfoList, m_manageArrayAndProperty );
			m_isLoadedPlantArray = true;
		}
	}
	private void PlantArrayChange(int totalPowerNum, string tip)
	{
		// -1 keeps the previously shown power value; the tip text is always replaced.
		if(totalPowerNum != -1)
		{
			m_powerNum.text = totalPowerNum.ToString();
		}
		m_arrayTip.text = tip;
	}
	void SetPlayerMatchArray(List<PlayerArrayInfo> playerArrayInfoList, List<PlayerPropertyArray> playerPropertyInfoList)
	{
		SetPlayerMatchPropertyArrayReq req = new SetPlayerMatchPropertyArrayReq();
		req.id = UserData.GetInstance().GetPlayerInfoId();
		req.token = UserData.GetInstance().GetPlayerInfoToken();
		req.matchId = m_matchId;
		req.palyerArrayInfoList = playerArrayInfoList;
		req.propertyArrayPlantList = new List<PropertyArrayPlant>();
		// Always sends exactly five slots, with arrayType 1 to 5. A slot with no matching property
		// entry gets an empty id. If two entries share a type, the later one wins. Example: only
		// type 3 has plant X, so slots 1, 2, 4 and 5 are empty and slot 3 is X.
		for(int i = 0;i < 5;i++)
		{
			PropertyArrayPlant arrayPlant = new PropertyArrayPlant();
			arrayPlant.arrayType = (byte)(i + 1);
			arrayPlant.playerPlantId = string.Empty;
			foreach(PlayerPropertyArray playerPropertyArray in playerPropertyInfoList)
			{
				if(arrayPlant.arrayType == playerPropertyArray.arrayType)
				{
					arrayPlant.playerPlantId = playerPropertyArray.playerPlantId;
				}
			}
			req.propertyArrayPlantList.Add(arrayPlant);
		}
		NetWorkManager.getInstance().sendRequest(21,
		                                         req, onNetworkResponse);
        Waiting.ShowWaiting();
	}
	private void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
	{
		if(errorType == JR_NetContants.MessageError.NONE)
		{
			switch(msg.head.code)
			{
			// Get-team reply: it stores the fee and the baseline team. An empty available list
			// disables the enrol button but still builds the team view.
			case (int)MessageCode.MSG_ID.GAME_MATCH_GET_PLAYER_MATCH_ARRAY_RESP:
                Waiting.HideWaiting();
				GetPlayerMatchArrayResp resp = (GetPlayerMatchArrayResp)msg.message;
				if(resp.errorCode == 0)
				{
					m_resetPayMoney = resp.resetPayMoney;
					m_resetPayType = resp.resetPayType;
					m_playerArrayInfoList = resp.palyerArrayInfoList;
					if(resp.availablePlantIdList.Count == 0)
					{
						m_enroll.isEnabled = false;
						m_errTip.text = StringInfo.getString(StringInfo.STR_MATCH_NO_PLANT);
					}
					else
					{
						m_errTip.text = "设置你要参加比赛的宠物\n它将不能参加其他争霸赛";
					}
					ShowPlantTeam(m_playerArrayInfoList, resp.availablePlantIdList,resp.illegalPlantInfoList);
				}
				else
				{
					Toast.showToast(resp.errorMessage,ToastConfig.ToastShowLength.minddleLen);
				}
				break;
			// Set-team reply: two passes over the cached plants, and their order matters. The
			// first pass removes the old team's PVP mark (IN_BOTH becomes IN_PVE, anything else
			// becomes NONE). The second pass adds the new team's mark (IN_PVE becomes IN_BOTH,
			// anything else becomes IN_PVP). Example: a plant kept in the team with IN_BOTH goes
			// to IN_PVE and then back to IN_BOTH.
			case (int)MessageCode.MSG_ID.GAME_PLANTARRAY_SETPLANTPROP_RESP:
                Waiting.HideWaiting();
				SetPlayerMatchPropertyArrayResp setPlayerMatchArrayResp = (SetPlayerMatchPropertyArrayResp)msg.message;
				if(setPlayerMatchArrayResp.errorCode == 0)
				{
					Toast.showToast(StringInfo.getString(StringInfo.STR_RESET_SUC), ToastConfig.ToastShowLength.minddleLen);
					UserData.GetInstance().ChangeUserBalance(setPlayerMatchArrayResp.balanceInfo);
						
					List<user_plant> userPlantList = SpriteHouseData.GetInstance().GetPlantList();
					for(int i = 0;i < userPlantList.Count;i++)
					{
						foreach (PlayerArrayInfo playerArrayInfo in m_playerArrayInfoList)
						{
							if(userPlantList[i].plantInfo.playerPlantId == playerArrayInfo.player_plant_id)
							{
								if(userPlantList[i].plantInfo.isArray == (int)USER_PLANT_PARTY_STATE.STATE_IN_BOTH)
								{
									userPlantList[i].plantInfo.isArray = (int)USER_PLANT_PARTY_STATE.STATE_IN_PVE;
								}
								else
								{
									userPlantList[i].plantInfo.isArray = (int)USER_PLANT_PARTY_STATE.STATE_NONE;
								}
							}
						}
					}
					
					for(int i = 0;i < userPlantList.Count;i++)
					{
						foreach (PlayerArrayInfo playerArrayInfo in m_manageArrayAndProperty.m_managePlantArrayEx.getPlantArrayInfo())
						{
							if(userPlantList[i].plantInfo.playerPlantId == playerArrayInfo.player_plant_id)
							{
								if(userPlantList[i].plantInfo.isArray == (int)USER_PLANT_PARTY_STATE.STATE_IN_PVE)
								{
									userPlantList[i].plantInfo.isArray = (int)USER_PLANT_PARTY_STATE.STATE_IN_BOTH;
								}
								else
								{
									userPlantList[i].plantInfo.isArray = (int)USER_PLANT_PARTY_STATE.STATE_IN_PVP;
								}
							}
						}
					}
					// Copies the new team into the baseline so a later change compares against
					// what was just saved.
					m_playerArrayInfoList = new List<PlayerArrayInfo>(m_manageArrayAndProperty.m_managePlantArrayEx.getPlantArrayInfo());
					// Rebuilds five property slots. Each takes its level from stored user data,
					// then its plant id and level are overridden by the manager's current entry
					// for that slot, if there is one.
					List<PlayerPropertyArray> playerPropertyArrayList = new List<PlayerPropertyArray>(5);
					for(int i = 0;i < 5;i++)
					{
						PlayerPropertyArray playerPropertyArray = new PlayerPropertyArray();
						playerPropertyArray.playerPlantId = string.Empty;
						playerPropertyArray.arrayType = (byte)(i + 1);
						foreach(PlayerPropertyArray playerPropertyArrayEx in UserInstanceData.GetInstance().GetPlayerProperty())
						{
							if(playerPropertyArrayEx.arrayType == playerPropertyArray.arrayType)
							{
								playerPropertyArray.arrayLevel = playerPropertyArrayEx.arrayLevel;
							}
						}
						foreach(PlayerPropertyArray playerPropertyArrayExx in m_manageArrayAndProperty.m_managePlantProperty.getPlantPropertyInfo())
						{
							if(playerPropertyArrayExx.arrayType == playerPropertyArray.arrayType)
							{
								playerPropertyArray.playerPlantId = playerPropertyArrayExx.playerPlantId;
								playerPropertyArray.arrayLevel = playerPropertyArrayExx.arrayLevel;
							}
						}
						playerPropertyArrayList.Add(playerPropertyArray);
					}
					// Keeps the stored array unchanged and replaces only the property slots.
					UserInstanceData.GetInstance().SetPlayerArrayAndProperty(UserInstanceData.GetInstance().GetPlayerArray(), 
					                                                         playerPropertyArrayList, true);
				}	
				else
				{
					Toast.showToast(setPlayerMatchArrayResp.errorMessage,ToastConfig.ToastShowLength.minddleLen);
				}
				break;
			// Enrolment reply: only the marking pass runs, because there is no earlier team for
			// this match to clear.
			case (int)MessageCode.MSG_ID.GAME_MATCH_ENROLL_RESP:
                Waiting.HideWaiting();
				EnrollMatchResp matchEnrollResp = (EnrollMatchResp)msg.message;
				if(matchEnrollResp.errorCode == 0)
				{
					Toast.showToast("报名成功！", ToastConfig.ToastShowLength.minddleLen);
					UserData.GetInstance().ChangeUserBalance(matchEnrollResp.balanceInfo);
					
					List<user_plant> userPlantList = SpriteHouseData.GetInstance().GetPlantList();
					for(int i = 0;i < userPlantList.Count;i++)
					{
						foreach (PlayerArrayInfo playerArrayInfo in m_manageArrayAndProperty.m_managePlantArrayEx.getPlantArrayInfo())
						{
							if(userPlantList[i].plantInfo.playerPlantId == playerArrayInfo.player_plant_id)
							{
								if(userPlantList[i].plantInfo.isArray == (int)USER_PLANT_PARTY_STATE.STATE_IN_PVE)
								{
									userPlantList[i].plantInfo.isArray = (int)USER_PLANT_PARTY_STATE.STATE_IN_BOTH;
								}
								else
								{
									userPlantList[i].plantInfo.isArray = (int)USER_PLANT_PARTY_STATE.STATE_IN_PVP;
								}
							}
						}
					}
					if(m_enrollMatchListLayer != null)
					{
						m_enrollMatchListLayer.EnrollSuccess();
					}
					Destroy(gameObject);
				}
				else
				{
					Toast.showToast(matchEnrollResp.errorMessage,ToastConfig.ToastShowLength.longLen);
				}
				break;
			}
		}
		else
		{
            // On a transport error, only the waiting indicator is hidden; no message is shown.
            Waiting.HideWaiting();
		}
	}
	//判断是否与上次的阵型相同
	private bool IsPlantArrayChange(List<PlayerArrayInfo> newPalyerArrayInfoList)
	{
		// Compares by membership of plant ids and ignores order and slot. Different counts mean
		// changed. With equal counts, every new id must appear in the old list. Duplicates can
		// hide a change: new {A,A} against old {A,B} reports unchanged.
		if(m_playerArrayInfoList.Count != newPalyerArrayInfoList.Count)
		{
			return true;
		}
		foreach(PlayerArrayInfo newInfo in newPalyerArrayInfoList)
		{
			bool isFound = false;
			foreach(PlayerArrayInfo oldInfo in m_playerArrayInfoList)
			{
				if(newInfo.player_plant_id == oldInfo.player_plant_id)
				{
					isFound = true;
					break;
				}
			}
			if(!isFound)
			{
				return true;
			}
		}
		return false;
	}
}
