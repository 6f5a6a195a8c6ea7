/*
 * Shows the ranking list for the current enrolled match and lets the player pick an opponent to
 * challenge. Start sends a rank-list request, and the shared onNetworkResponse callback fills the
 * labels, keeps the reply in m_resp and m_myRank, and rebuilds up to five opponent entries, whose
 * plant models then load one by one in a coroutine. Clicking an entry goes through IfStartPK, then
 * a PK request for that entry's rank. The PK reply either reports a result and refreshes the list,
 * or sets up battle state and loads the battle scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using TaltaNex.Network;

public class UIEnrollMatchPlayerListLayer:MonoBehaviour
{
	public UILabel title;
	public UILabel m_rank;
	public UILabel m_matchPlantName;
	public UILabel m_freeMatchTime;
	public Transform m_listParent;
	/// <summary>
	/// Slots for entries whose icon type is not 1. The list builder and the model coroutine both
	/// index this array by position, so it needs a slot for each index they reach, up to five.
	/// </summary>
	public Transform[] m_playerListParent;
	
	/// <summary>
	/// Last successful rank-list reply. IfStartPK, SendMatchPKReq and OnEvent read it, so they
	/// depend on a list having loaded first.
	/// </summary>
	private GetMatchRankListResp m_resp;
	private int m_myRank = 0;
	
	/// <summary>
	/// Clickable objects in entry order. An object's position here is used as its index into
	/// m_resp.playerMatchRankList when challenging.
	/// </summary>
	private List<GameObject> m_playerList = new List<GameObject>();
	private List<ModelLoadInfo> m_modelLoadInfoList = new List<ModelLoadInfo>();
	private List<GameObject> m_plantModelList = new List<GameObject>();
	
	private string m_matchId = null;
	
	void Start()
	{
		// Cached for PK requests, for the list refresh after a decided PK and for the enroll
		// layer.
		m_matchId = CurrentEnrollMatchInfo.getInstance().m_currentMatchId;
		title.text = StringInfo.getString(StringInfo.STR_ENROLL_MATCH_TITLE);
		ShowPlayerLists(CurrentEnrollMatchInfo.getInstance().m_currentMatchId);
	}
	
	void Update()
	{    	
	}
	
	void SendGetPlayerListsReq(string matchId)
	{
		GetMatchRankListReq req = new GetMatchRankListReq();
		req.id = UserData.GetInstance().GetPlayerInfoId();
		req.token = UserData.GetInstance().GetPlayerInfoToken();
		req.matchId = matchId;
		
		// Both request types use the same channel and callback, and onNetworkResponse tells the
		// replies apart by message code.
		NetWorkManager.getInstance().sendRequest(21, req, onNetworkResponse);
		
		// The waiting overlay stays up until an error, a PK reply or the end of model loading
		// hides it.
		Waiting.ShowWaiting();
	}
	
	void ShowPlayerListsByRankList(List<PlayerMatchRank> playerMatchRankList)
	{
		// Old entries and models are destroyed before rebuilding, so a refresh after a PK does not
		// stack duplicates.
		for(int i = 0;i < m_playerList.Count;i++)
		{
			GameObject.DestroyImmediate(m_playerList[i]);
		}
		
		m_playerList.Clear();
		for(int i = 0;i < m_plantModelList.Count;i++)
		{
			GameObject.DestroyImmediate(m_plantModelList[i]);
		}
		m_plantModelList.Clear();
		m_modelLoadInfoList.Clear();
	
		// At most five entries are built. An empty list builds none, and the coroutine then only
		// hides the waiting overlay.
		for(int i = 0; i < Mathf.Min(5, playerMatchRankList.Count);i++)
		{
			if(playerMatchRankList[i].iconType == 1)
			{
				Waiting.HideWaiting();
			
				m_matchPlantName.gameObject.SetActive(false);
				
				GameObject itemObj = CommonFunc.CreateGameObjectByPath("Prefab/MatchLayer/MatchPlayerItem", m_listParent, new Vector3(0,0,0));
				MatchPlayerItem item = itemObj.GetComponent<MatchPlayerItem>();
				item.SetInfo(playerMatchRankList[i].level, playerMatchRankList[i].nickName, playerMatchRankList[i].iconId, playerMatchRankList[i].rank, gameObject, i);
				
				// Entries step 140 units right, and odd ones drop 40 because (-i)%2 is -1 for odd
				// i. For example, i=3 gives (420, -40, 0) and i=2 gives (280, 0, 0).
				itemObj.transform.localPosition = new Vector3(i*140, -i%2 * 40, 0);
				
				m_playerList.Add(itemObj);
			}
			else
			{
				GameObject itemObj = CommonFunc.CreateGameObjectByPath("Prefab/MatchLayer/EnrollMatchPlayerItem", m_playerListParent[i], new Vector3(0,-0.7f,1));
				
				UIEnrollMatchPlayerItem item = itemObj.GetComponent<UIEnrollMatchPlayerItem>();
				
				item.SetInfo(gameObject, playerMatchRankList[i].nickName, playerMatchRankList[i].rank, playerMatchRankList[i].plantName, playerMatchRankList[i].level);
			
				item.transform.localScale = new Vector3(0.015f, 0.015f, 1);
				
				item.transform.localEulerAngles = new Vector3(0,180,0);
			
				// The entry's m_click object is stored, so GetSelectIdx has to receive that object
				// to find this entry.
				m_playerList.Add(item.m_click.gameObject);
				
				ModelLoadInfo info = new ModelLoadInfo();
				info.plantId = playerMatchRankList[i].iconId;
				
				m_modelLoadInfoList.Add(info);
			}
		}
		
		StartCoroutine(loadAllPlantModel(m_modelLoadInfoList));
	}
	
	
	public IEnumerator loadAllPlantModel(List<ModelLoadInfo> modelLoadInfoList)
	{
		// Models load in sequence: each yield waits for one loader before the next one starts, and
		// model i goes under m_playerListParent[i].
		for(int i = 0; i < modelLoadInfoList.Count; i++)
		{
			ModelLoader loader = new ModelLoader(modelLoadInfoList[i].plantId);
			
			yield return StartCoroutine(loader.createGameObject());
			loader.getGameObject().transform.parent = m_playerListParent[i];
			m_plantModelList.Add(loader.getGameObject());
			loader.getGameObject().transform.localPosition = new Vector3(0, 0, 0);
			loader.getGameObject().transform.localScale = new Vector3(1, 1, 1);
			// Turned 180 degrees about Y, like the entry items, which get euler angles (0,180,0)
			// in the list builder.
			loader.getGameObject().transform.Rotate(new Vector3(0,1,0), 180);
			
			loader.getGameObject().GetComponent<PlantAnimation>().CameraAnchorPoint.gameObject.SetActive(false);
			
			CommonFunc.AddMagicToPlant(m_playerListParent[i], modelLoadInfoList[i].plantId, 1);
            
            ModelAnimationManager animationManager = loader.getGameObject().GetComponent<ModelAnimationManager>();
			// A ModelAnimationManager is added when the model lacks one, so the idle animation can
			// always be started.
			if (animationManager == null)
			animationManager = loader.getGameObject().AddComponent<ModelAnimationManager>();
            animationManager.playAnimation(BattleConfig.CharacterAnimation.Idel);
		}
		
		Waiting.HideWaiting();
	}
	
	public void ShowPlayerLists(string matchId)
	{
		SendGetPlayerListsReq(matchId);
	}
	
	void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
	{
		switch(errorType)
		{
			case JR_NetContants.MessageError.NONE:
			{
				switch (msg.head.code)
				{
					case 227003:
					{
	         			GetMatchRankListResp resp = (GetMatchRankListResp) msg.message;
	         			
						if(resp.errorCode == 0)
						{
							// Values are wrapped in NGUI colour tags: [80e905] starts the colour
							// and [-] ends it.
							m_rank.text = "当前排名 [80e905]" + resp.rank + "[-] 名";
							m_matchPlantName.text = "参赛宠物 [80e905]" + resp.matchPlantName + "[-]";
							m_freeMatchTime.text = "免费挑战次数 [80e905]" + resp.leftFreePkTimes + "[-] 次";
						
							m_resp = resp;
							m_myRank = resp.rank;

							ShowPlayerListsByRankList(resp.playerMatchRankList);
						}
						else
						{
							Waiting.HideWaiting();
							
							Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
						}

						break;
					}

					case 227007:
					{
						Waiting.HideWaiting();
						
						MatchPKResp resp = (MatchPKResp)msg.message;
						
						if(resp.errorCode == 0)
						{
							// If either side's NPC list is empty, no battle scene is loaded. The
							// result is shown as a toast and the list is fetched again, which also
							// refreshes the rank and free-try labels.
							if(resp.pkInfo.resisterNpcInfoList.Count == 0||resp.pkInfo.attackerNpcInfoList.Count == 0)
							{
								// The winner id is checked before pkEqual, so a matching winner
								// shows a win even when the draw flag is set.
								if(resp.pkInfo.winPlayerInfoId == UserData.GetInstance().GetPlayerInfo().playerInfoId)
								{
									Toast.showToast(StringInfo.getString(StringInfo.STR_YOU_WIN), ToastConfig.ToastShowLength.longLen);
								}
								else if(resp.pkInfo.pkEqual == 1)
								{
									Toast.showToast(StringInfo.getString(StringInfo.STR_YOU_EQUAL), ToastConfig.ToastShowLength.longLen);
								}
								else
								{
									Toast.showToast(StringInfo.getString(StringInfo.STR_YOU_LOST), ToastConfig.ToastShowLength.longLen);
								}
								
								SendGetPlayerListsReq(m_matchId);
							}
							else
							{
								// When vipEnable is 1 the skip-battle control is shown; any other
								// value hides it.
								if(UserData.GetInstance().GetPlayerInfo().vipEnable == 1)
								{
									BattleProcess.getInstance().setHideSkipBattle(false);
								}
								else
								{
									BattleProcess.getInstance().setHideSkipBattle(true);
								}
								
								// Battle type and PK data are set on the singletons before the
								// scene change, so the battle scene can read them.
								BattleProcess.getInstance().setBattleType(BattleConfig.BattleType.PVP_Match);
								PVPBattleInfo.getInstance().initWithMatchPkResp(resp);
								BattleProcess.getInstance().setPKInfo(resp.pkInfo, resp.attackerPkAdvanceNumInfoList, resp.resisterPkAdvanceNumInfoList);
								CommonFunc.LoadNewLevel("BattleScene");
							}
						}
						else
						{
							Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
						}
						
						break;
					}
				}
				
				break;
			}
			
			// Any network error only removes the overlay and shows no message.
			default:
			{
				Waiting.HideWaiting();
				
				break;
			}
		}
	}
	
    void OnEvent(GameObject item)
    {
    	CommonFunc.ShowEvent(m_resp, m_myRank, false);
    }
	
	void SetPlantArray(GameObject item)
	{
		GameObject gameObject = CommonFunc.CreateGameObjectByPath("Prefab/MatchLayer/UIEnrollLayer", null, new Vector3(0,0,-10));
		UIEnrollLayer layer = gameObject.GetComponent<UIEnrollLayer>();
		
		layer.GetPlayerMatchArray(m_matchId, 1, null, false);
	}
	
	void OnExitClicked(GameObject item)
	{
		CommonFunc.LoadNewLevel("MatchScene");
	}
	
	/// <summary>
	/// Returns 0 when the object is not found, so an unknown object challenges the first entry.
	/// </summary>
	int GetSelectIdx(GameObject item)
	{
		for(int i = 0; i < m_playerList.Count; i++)
		{
			if(m_playerList[i] == item)
			{
				return i;
			}
		}
		
		return 0;
	}
	
	void IfStartPK(GameObject playerItem)
	{
		// With free tries left the challenge goes out at once. Otherwise a dialog shows the
		// diamond cost, and its challenge button calls OnPlayerClick by name with the same entry,
		// while cancel only closes the dialog.
		if(m_resp.leftFreePkTimes > 0)
		{
			OnPlayerClick(playerItem);
		}
		else
		{
			string content = StringInfo.getString(StringInfo.STR_PVP_COST_DIAMOND) + CurrentEnrollMatchInfo.getInstance().extractPkCostDiamond;
			
			DialogBtnDefine rightBtn = new DialogBtnDefine();
			rightBtn.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);
			rightBtn.ClickBtnListener = gameObject;
			rightBtn.ClickFuncName = null;
			rightBtn.closeDialog = true;
			
			DialogBtnDefine leftBtn = new DialogBtnDefine();
			leftBtn.BtnText = StringInfo.getString(StringInfo.STR_CHALLENGE);
			leftBtn.ClickBtnListener = gameObject;
			leftBtn.ClickFuncName = "OnPlayerClick";
			leftBtn.obj = playerItem;
			leftBtn.closeDialog = true;
			
			DialogManager.showTwoBtnTextCommonDialog(content, leftBtn, rightBtn);
		}
	}
	
	void OnPlayerClick(GameObject item)
	{
		int selectIdx = GetSelectIdx(item);
		
		SendMatchPKReq(selectIdx);
	}
	
	void SendMatchPKReq(int selectIdx)
	{
		MatchPKReq req = new MatchPKReq();
		req.id = UserData.GetInstance().GetPlayerInfoId();
		req.token = UserData.GetInstance().GetPlayerInfoToken();
		req.matchId = m_matchId;
		// The opponent is identified by rank, read from the stored reply at the clicked entry's
		// index.
		req.dstRank = m_resp.playerMatchRankList[selectIdx].rank;
		
		NetWorkManager.getInstance().sendRequest(21, req, onNetworkResponse);
		
		Waiting.ShowWaiting();
	}
}
