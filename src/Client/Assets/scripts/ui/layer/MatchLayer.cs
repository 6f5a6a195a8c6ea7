/*
 * Runs the single-player PvP screen. On Start it registers with the guide, back-key and layer
 * managers and requests the opponent list from the server. The list response fills the header
 * labels and builds up to five MatchPlayerItem children, whose buttons send messages back to this
 * object. Tapping an opponent goes through IfStartPK, which may ask the player to confirm a
 * diamond cost, and then OnPlayer, which sends a PK request. Both requests share one response
 * handler that switches on the message code.
 */
using TaltaNex.Network;
using System.Collections.Generic;
using UnityEngine;

public class MatchLayer : BackDeal
{
	public MatchPlayerLayerInfo m_playerLayerInfo;
    /// <summary>
    /// Set by MatchMainLayer right after it creates this layer; Close uses it to show the hub's
    /// views again.
    /// </summary>
    [SerializeField,HideInInspector]
    public MatchMainLayer matchMainLayerManager;
	public List<Camera> m_cameraList;
	public Transform m_listParent;
	
	/// <summary>
	/// Opponent entries in display order, so an entry's index matches its index in
	/// m_resp.pvpPlayerInfoList.
	/// </summary>
	List<GameObject> m_playerItemList;
	/// <summary>
	/// Index of the opponent last chosen in OnPlayer, which OnStartBattlePressed reads.
	/// </summary>
	int m_clickIdx;
	
	/// <summary>
	/// Last successful list response. OnPlayer, IfStartPK, SendPKPVPReq, GetRankChange and OnEvent
	/// all read it, so they rely on the list having arrived.
	/// </summary>
	GetPvPListResp m_resp = null;
	private int m_rank;
	private int m_leftPKTimes;
	
	void Start()
	{
		GuideManager.getInstance().AddStep( m_cameraList );
		BackDealManager.getInstance().Add( this );
		LayerManager.getInstance().addLayer( gameObject );
        // While this flag is true, MatchMainLayer's Start reopens this screen at once; Close
        // clears it.
        MatchMainLayer.SetIsDirectEnterMatch(true);
		
		m_playerItemList = new List<GameObject>( 5 );
		
		UpdateMatchInfo();
	}
	
	void UpdateMatchInfo()
	{
		GetPvPListReq war = new GetPvPListReq();
		war.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
		war.token = UserData.GetInstance().GetPlayerInfoToken();
		// The reply comes to onNetworkResponse, which hides the waiting indicator on success and
		// on network error alike.
		NetWorkManager.getInstance().sendRequest( 21, war, onNetworkResponse );
		Waiting.ShowWaiting();
	}
	
	void onNetworkResponse( JR_NetContants.MessageError errorType, JR_Message msg )
	{
		if( errorType == JR_NetContants.MessageError.NONE )
		{
			Waiting.HideWaiting();
			switch( msg.head.code )
			{
				case ( int )CProMessageDefine.MsgType.MSG_GET_PVPLIST_RESP:
					GetPvPListResp resp = ( GetPvPListResp )msg.message;
					if( resp.errorCode == 0 )
					{
						m_playerLayerInfo.m_tip.text = StringInfo.getString( StringInfo.MATCH_TIP );
						// The [rrggbb]…[-] markers are NGUI colour tags that wrap the server
						// values.
						m_playerLayerInfo.m_costDiamonds.text = StringInfo.getString( StringInfo.MATCH_EXTRA_COST ) + "           " + "[00ff00]" + resp.extraPKCost + "[-]";
						m_playerLayerInfo.m_leftTimes.text = StringInfo.getString( StringInfo.MATCH_FREE_NUM ) + " " + "[00ff00]" + resp.leftPKTimes + "[-] " + StringInfo.getString( StringInfo.MATCH_TIME );
						m_playerLayerInfo.m_myRank.text = StringInfo.getString( StringInfo.MATCH_CURRENT_RANK ) + " " + "[ffff00]" + resp.rank + "[-] " + StringInfo.getString( StringInfo.MATCH_NO );
						// Rank and free attempts are cached for OnEvent, OnPlayer and IfStartPK.
						m_rank = resp.rank;
						m_leftPKTimes = resp.leftPKTimes;
					
						m_resp = resp;
						// Old entries are destroyed and the list is cleared before rebuilding, so
						// the refresh after an instant PK result does not stack duplicates.
						CommonFunc.DestroyAllChild( m_listParent );
						m_playerItemList.Clear();
						// At most five opponents are shown, even if the server sends more.
						for( int i = 0; i < Mathf.Min( 5, resp.pvpPlayerInfoList.Count ); i++ )
						{
							GameObject item = CommonFunc.CreateGameObjectByPath( "Prefab/MatchLayer/MatchPlayerItem", m_listParent, new Vector3( 0, 0, 0 ) );
							MatchPlayerItem itemScript = item.GetComponent< MatchPlayerItem >();
							itemScript.SetInfo( resp.pvpPlayerInfoList[i].level, 
										   		resp.pvpPlayerInfoList[i].nickName, 
										   		resp.pvpPlayerInfoList[i].headIcon,
										   		resp.pvpPlayerInfoList[i].rank,
									   	   		gameObject,
                                                i );
							// Entries step 140 units to the right and alternate in height: i=0
							// gives (0,0), i=1 gives (140,-40), i=2 gives (280,0) and i=3 gives
							// (420,-40).
							item.transform.localPosition = new Vector3( i * 140, -i % 2 * 40, 0 );
							m_playerItemList.Add( item );
						}
						
						// If a PK response is stored from an earlier battle, its upgrade info is
						// passed to the level-up tip once the list is back.
						PKPvPResp pkResp = PVPBattleInfo.getInstance().getPVPPKResp();
						if( pkResp != null )
						{
							PlayerUpgradeInfo info = pkResp.playerUpgradeInfo;
							CommonFunc.showLevelUpTip( info );
						}
					}
					else
					{
						// On a list error the guide is ended and the server's message is shown.
						GuideManager.getInstance().EndGuid();
						Toast.showToast( resp.errorMessage, ToastConfig.ToastShowLength.longLen );
					}
					break;
				case ( int )CProMessageDefine.MsgType.MSG_PK_PVP_RESP:
					Waiting.HideWaiting();
					PKPvPResp pvpResp = ( PKPvPResp )msg.message;
					if( pvpResp.errorCode == 0 )
					{
						// When either side's unit list is empty, no battle scene is loaded. The
						// outcome is toasted from winPlayerInfoId or pkEqual, the exp and honour
						// deltas are applied, and the list is requested again.
						if( pvpResp.pkInfo.resisterNpcInfoList.Count == 0 || pvpResp.pkInfo.attackerNpcInfoList.Count == 0 )
						{
							// The win is checked before the draw, so pkEqual only matters when the
							// player is not the winner.
							if( pvpResp.pkInfo.winPlayerInfoId == UserData.GetInstance().GetPlayerInfo().playerInfoId )
							{
								Toast.showToast( StringInfo.getString( StringInfo.STR_YOU_WIN ), ToastConfig.ToastShowLength.longLen );
							}
							else if( pvpResp.pkInfo.pkEqual == 1 )
							{
								Toast.showToast( StringInfo.getString( StringInfo.STR_YOU_EQUAL ), ToastConfig.ToastShowLength.longLen );
							}
							else
							{
								Toast.showToast( StringInfo.getString( StringInfo.STR_YOU_LOST ), ToastConfig.ToastShowLength.longLen );
							}
						
							UpdatePlayerInfo( pvpResp.deltaExp, pvpResp.pkInfo.attackerPlayerHonorPointDelta );
							Debug.Log( "经验==========" + pvpResp.deltaExp + "荣誉=============" + pvpResp.pkInfo.attackerPlayerHonorPointDelta );
							UpdateMatchInfo();
						}
					
						else
						{
							// The skip-battle control is hidden unless vipEnable is exactly 1.
							if( UserData.GetInstance().GetPlayerInfo().vipEnable != 1 )
							{
								BattleProcess.getInstance().setHideSkipBattle( true );
							}
							else
							{
								BattleProcess.getInstance().setHideSkipBattle( false );
							}
						
							BattleProcess.getInstance().setBattleType( BattleConfig.BattleType.PVP_Normal );
							// Battle type, the PK response and the PK info are stored in the
							// singletons before BattleScene is loaded.
							PVPBattleInfo.getInstance().initWithPVPPKResp( pvpResp );
							BattleProcess.getInstance().setPKInfo( pvpResp.pkInfo, pvpResp.attackerPkAdvanceNumInfoList, pvpResp.resisterPkAdvanceNumInfoList );
							
							UpdatePlayerInfo( pvpResp.deltaExp, pvpResp.pkInfo.attackerPlayerHonorPointDelta );
							CommonFunc.LoadNewLevel( "BattleScene" );
						}
					}
					else
					{
						Toast.showToast( pvpResp.errorMessage, ToastConfig.ToastShowLength.longLen );
					}
					break;
			}
		}
		else
		{
			// On a network error only the waiting indicator is hidden; no message is shown and the
			// labels keep their old values.
			Waiting.HideWaiting();
		}
	}
	
	/// <summary>
	/// Adds the PK deltas to the cached player info on the client, so a negative honour delta
	/// lowers the points.
	/// </summary>
	void UpdatePlayerInfo( short exp, short honor )
	{
        UserData.GetInstance().GetPlayerInfo().effortExp += exp;
        UserData.GetInstance().GetPlayerInfo().honorPoint += honor;
    }
	
	/// <summary>
	/// Clears the direct-entry flag and shows the hub's views again before this layer is destroyed.
	/// </summary>
	void Close()
	{
        MatchMainLayer.SetIsDirectEnterMatch(false);
        matchMainLayerManager.showContentView(true);
        Destroy( gameObject );
	}
	
	/// <summary>
	/// A positive difference means the rank number has grown since the day's first rank. For
	/// example, a first rank of 10 and a current rank of 13 give 3 with the "back" texts. A current
	/// rank of 7 gives -3, which is shown as 3 with the "forward" texts. No change gives an empty
	/// string.
	/// </summary>
	string GetRankChange()
	{
		int differ = m_resp.m_pvpDailyAggregate.currentRank - m_resp.m_pvpDailyAggregate.DailyFisrtRank;
		if( differ == 0 )
		{
			return string.Empty;
		}
		else if( differ > 0 )
		{
			return StringInfo.getString( StringInfo.STR_PVP_BACK_1 ) + ( differ ) + StringInfo.getString( StringInfo.STR_PVP_BACK_2 );
		}
		else
		{
			return StringInfo.getString( StringInfo.STR_PVP_FORWARD_1 ) + ( -differ ) + StringInfo.getString( StringInfo.STR_PVP_FORWARD_2 );
		}
	}
	
	void OnEvent()
	{
		Debug.Log( "OnEvent" );
		CommonFunc.ShowEvent( m_resp, m_rank, true );
	}
	
	/// <summary>
	/// Returns the position of the tapped entry in m_playerItemList, or -1 if it is not one of
	/// them.
	/// </summary>
	int GetPlayerIdx( GameObject playerItem )
	{
		for( int i = 0; i < m_playerItemList.Count; i++ )
		{
			if( playerItem.gameObject == m_playerItemList[i].gameObject )
			{
				return i;
			}
		}
		return -1;
	}
	
	void SendPKPVPReq( int idx, List< PlayerArrayInfo > playerArray )
	{
		PKPvPReq war = new PKPvPReq();
		war.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
		war.token = UserData.GetInstance().GetPlayerInfoToken();
		// The opponent is identified by its rank, taken from the cached list at the chosen index.
		war.dstRank = m_resp.pvpPlayerInfoList[ idx ].rank;
		war.srcPalyerArrayInfoList = playerArray;
		NetWorkManager.getInstance().sendRequest( 21, war, onNetworkResponse );
		Waiting.ShowWaiting();
	}
	
	void OnStartBattlePressed( List< PlayerArrayInfo > playerArray )
	{
		SendPKPVPReq( m_clickIdx, playerArray );
	}
	
	/// <summary>
	/// Called directly by IfStartPK or by the challenge button of its dialog. With no free attempts
	/// left and too few diamonds, it opens the recharge dialog instead of challenging.
	/// </summary>
	void OnPlayer( GameObject playerItem )
	{
		if( m_leftPKTimes == 0 && !CommonFunc.CheckDiamondBalance( m_resp.extraPKCost ) )
		{
			CommonFunc.RechargeDialog( gameObject );
			return;
		}
	
		if( m_leftPKTimes != 0 || UserData.GetInstance().GetPlayerInfo().diamond >= m_resp.extraPKCost )
		{
			if( m_leftPKTimes == 0 )
			{
				// With no free attempts, the extra cost is taken from the cached diamond balance
				// on the client before the request is sent.
				UserData.GetInstance().GetPlayerInfo().diamond -= ( uint )m_resp.extraPKCost;
			}
			int idx = GetPlayerIdx( playerItem );
			m_clickIdx = idx;
			if( m_clickIdx < m_resp.pvpPlayerInfoList.Count )
			{
				// An entry that carries the player's own id is never challenged.
				if( m_resp.pvpPlayerInfoList[ m_clickIdx ].playerInfoId != UserData.GetInstance().GetPlayerInfo().playerInfoId )
				{
					OnStartBattlePressed( UserInstanceData.GetInstance().GetPlayerArray() );
				}
			}
		}
	}
	
	void Recharge()
	{
		CommonFunc.Recharge( transform );
	}
	
	/// <summary>
	/// With free attempts left, the challenge starts at once. Otherwise a two-button dialog shows
	/// the diamond cost, and its challenge button calls OnPlayer with the same item.
	/// </summary>
	void IfStartPK( GameObject playerItem )
	{
		if( m_leftPKTimes != 0 )
		{
			OnPlayer( playerItem );
		}
		else
		{
			string des = StringInfo.getString( StringInfo.STR_PVP_COST_DIAMOND ) + m_resp.extraPKCost;
			DialogBtnDefine two = new DialogBtnDefine();
			two.BtnText = StringInfo.getString( StringInfo.STR_CANCEL );
			two.ClickBtnListener = this.gameObject;
			two.ClickFuncName = null;
			two.closeDialog = true;
		
			DialogBtnDefine ok = new DialogBtnDefine();
			ok.BtnText = StringInfo.getString( StringInfo.STR_CHALLENGE );
			ok.ClickBtnListener = this.gameObject;
			ok.ClickFuncName = "OnPlayer";
			ok.obj = playerItem;
			ok.closeDialog = true;
		
			DialogManager.showTwoBtnTextCommonDialog( des, ok, two );
		}
	}
	
	/// <summary>
	/// Opens the team layer prefab as a separate root object at z -2.
	/// </summary>
	void OnGoTeamClicked( GameObject go )
	{
		CommonFunc.CreateGameObjectByPath( "Prefab/Common/TeamLayer/Team",
                                           null,
                                           new Vector3( 0, 0, -2 ) );
	}

    /// <summary>
    /// Shows the single-PvP award title and text, read from persisted game data, in an instruction
    /// layer.
    /// </summary>
    void OnAward(GameObject item)
    {
        GameObject uiInsLayer = CommonFunc.CreateGameObjectByPath("Prefab/Common/AwardInstruction/UIInstructionLayer", null, new Vector3(0, 0, -2));
        UIInstructionLayer uiInsLayerScript = uiInsLayer.GetComponent < UIInstructionLayer >();

        const_award_info infomation = PersistenceGameData.GetInstance().getAwardInfo(AwardInfoConfig.SINGLE_PVP_AWARD);
        uiInsLayerScript.SetInfo(infomation.award_title, infomation.award_content);
    }

    /// <summary>
    /// The back key behaves like closing the screen.
    /// </summary>
    public override void DealBackKey()
    {
        Close();
    }

    /// <summary>
    /// Unregisters from the back-key and layer managers that Start registered with.
    /// </summary>
    void OnDestroy()
    {
       	BackDealManager.getInstance().Del( this );
        LayerManager.removeLayer(gameObject);
    }
}
