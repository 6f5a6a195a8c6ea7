/*
 * Shows one paged leaderboard chosen by RankType and loads further pages on demand. initRank
 * stores the type and the RankEntry that opened it, then requests page 0. getRankList sets the
 * title and calls one of five request builders; each shows the waiting indicator and sends its
 * request with onNetworkResponse as the callback. onNetworkResponse picks its branch by the
 * reply's message code, reveals the panels on the first non-empty page, updates the player's own
 * rank, advances currentPageNo and passes the entries to rankListManager with a last-page flag.
 * Exiting shows the entry menu again and destroys this layer.
 */
using UnityEngine;
using TaltaNex.Network;
using Protocol;

public class Rank : BackDeal
{
	public enum RankType
	{
		HERO,
		POWER,
		LEVEL,
		BATTLE,
		CAVE
	}
	
	
	public UILabel UILabel_loadmore;
	public UILabel UILabel_tip1;

	public Transform detail_view;
	public Transform rankListPanel_view;//整个榜单的界面。
	public ManageRankList rankListManager;//管理整个榜单的脚本。用来动态添加榜单item。
	public UILabel wordTitle;
	public UISlicedSprite titleBg;
	public UILabel myRankNum;

	/// <summary>
	/// Set once by initRank. getRankList uses it to choose both the title and the request, so every
	/// page loaded by one instance belongs to the same board.
	/// </summary>
	private RankType currentType ;
	/// <summary>
	/// Index of the last page that arrived with entries, where -1 means none yet. It only advances
	/// in onNetworkResponse, so a failed or empty reply leaves the next request pointing at the
	/// same page.
	/// </summary>
	private int currentPageNo; //当前页数。
	/// <summary>
	/// Menu that opened this board. OnExitClicked shows its content again before this layer is
	/// destroyed.
	/// </summary>
	private RankEntry rankEntryManager;
	/// <summary>
	/// Number of entries requested per page, sent with every request.
	/// </summary>
	private byte pageSize = 20;
		
	// Use this for initialization
	void Start () 
	{
		// Registers for back-key handling. OnDestroy removes the registration, so the two calls
		// must stay paired.
		BackDealManager.getInstance().Add(this);
		UILabel_loadmore.text = StringInfo.getString(StringInfo.STR_LOADMORE);
		UILabel_tip1.text = StringInfo.getString(StringInfo.STR_RANK_TIP_1);
		// The panels stay hidden until onNetworkResponse receives the first page that has entries.
		setContentViewEnable(false);
	}

	//设置榜单界面可不可见。
	void setContentViewEnable(bool isEnable)
	{
		detail_view.gameObject.SetActive(isEnable);
		rankListPanel_view.gameObject.SetActive(isEnable);
	}

	// 退出ui
	void OnExitClicked(GameObject go)
	{
		// The opening menu is shown again only when initRank supplied one.
		if(rankEntryManager != null)
		{
			rankEntryManager.showContent();
		}
		// The layer is removed from LayerManager before the object is destroyed. OnDestroy then
		// unregisters back-key handling.
		LayerManager.removeLayer(gameObject);
		Destroy(gameObject);
	}

	//初始化rank。
	public void initRank (RankType type, RankEntry entry)
	{
		rankEntryManager = entry;
		currentType = type;
		// Starting at -1 makes the first request ask for page 0. It also lets the response
		// handlers tell the first page from later ones.
		currentPageNo = -1;		
		getRankList(currentPageNo + 1);
	}

	//加载更多。
	public void OnMoreClicked(GameObject go)
	{
		// Asks for the page after the last one loaded. After a failed or empty reply, the same
		// page is requested again.
		getRankList(currentPageNo + 1);
	}

	//获取排行榜列表
	private void getRankList (int pageNo)
	{
		// The title is set again on every request, including load-more requests.
		if(currentType == RankType.HERO)
		{
			wordTitle.text = "通关英雄榜";
			getHeroesList(pageNo);
		}
		else if(currentType == RankType.POWER)
		{
			wordTitle.text = "宠物战力榜";
			getCombatPowerDarenList(pageNo);
		}
		else if(currentType == RankType.LEVEL)
		{
			wordTitle.text = "等级飞升榜";
			getPlayerLevelList(pageNo);
		}
		else if(currentType == RankType.BATTLE)
		{
			wordTitle.text = "竞技达人榜";
			getHonorIntegrationList(pageNo);
		}
		else if(currentType == RankType.CAVE)
		{
			// Only the cave board resizes the title background; the other types keep its current
			// scale.
			titleBg.transform.localScale = new Vector3(160,31);
			wordTitle.text = StringInfo.getString(StringInfo.STR_TITLE_CAVE);
			getCaveRankList(pageNo);
		}
	}

	// 请求玩家拥有宠物最高等级的前若干名玩家.
	public void getHeroesList(int pageNo)
	{
		Waiting.ShowWaiting();
		GetHeroesListReq req = new GetHeroesListReq();
		req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
		req.token = UserData.GetInstance().GetPlayerInfoToken();
		// The page number is sent as a byte, so only values 0 to 255 fit.
		req.pageNo = (byte)pageNo;
		req.pageSize = pageSize;
		
		// The reply comes back through onNetworkResponse, which is shared by all five request
		// methods.
		NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
	}
	
	/// <summary>
	/// The back key behaves like the exit button.
	/// </summary>
	public override void DealBackKey()
	{
		this.OnExitClicked(null);
	}
	
	void OnDestroy()
	{
		BackDealManager.getInstance().Del(this);
	}

	// 请求玩家宠物总战力排行榜.
	public void getCombatPowerDarenList(int pageNo)
	{
		Waiting.ShowWaiting();
		GetCombatPowerDarenListReq req = new GetCombatPowerDarenListReq();
		req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
		req.token = UserData.GetInstance().GetPlayerInfoToken();
		req.pageNo = (byte)pageNo;
		req.pageSize = pageSize;
		
		NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
	}

	//请求玩家等级排行榜.
	public void getPlayerLevelList(int pageNo)
	{
		Waiting.ShowWaiting();
		GetPlayerLevelListReq req = new GetPlayerLevelListReq();
		req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
		req.token = UserData.GetInstance().GetPlayerInfoToken();
		req.pageNo = (byte)pageNo;
		req.pageSize = pageSize;
		
		NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
	}

	//请求竞技达人排行榜.
	public void getHonorIntegrationList(int pageNo)
	{
		Waiting.ShowWaiting();
		GetHonorIntegrationListReq req = new GetHonorIntegrationListReq();
		req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
		req.token = UserData.GetInstance().GetPlayerInfoToken();
		req.pageNo = (byte)pageNo;
		req.pageSize = pageSize;
		
		NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
	}

	/// <summary>
	/// Builds the cave ranking request the same way as the other four boards.
	/// </summary>
	public void getCaveRankList(int pageNo)
	{
		Waiting.ShowWaiting();
		GetCaveRankReq req = new GetCaveRankReq();
		req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
		req.token = UserData.GetInstance().GetPlayerInfoToken();
		req.pageNo = (byte)pageNo;
		req.pageSize = pageSize;
		
		NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
	}

	private void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
	{
		
		// On a transport error, only the waiting indicator is hidden. Paging state is untouched,
		// so pressing load more requests the same page again.
		if(errorType == JR_NetContants.MessageError.NO_ERROR_MESSAGE)
		{
			Waiting.HideWaiting();
			// The branch is chosen by the reply's message code, not by currentType.
			switch(msg.head.code)
			{
				//处理通关英雄榜请求
				case (int) Protocol.MessageID.GET_HEROES_LIST_RESP:
					GetHeroesListResp getHeroesListResp = (GetHeroesListResp) msg.message;
				if(getHeroesListResp.errorCode == 0)
				{
					if(getHeroesListResp.heroesList != null && getHeroesListResp.heroesList.Count >0)
					{
						// This is the first page with entries, so the panels are revealed.
						if(currentPageNo == -1)
						{
							setContentViewEnable(true);
						}

						// A myRank of 0 is shown as the not-ranked text; any other value is shown
						// as the number.
						if(getHeroesListResp.myRank == 0)
						{
							myRankNum.text = StringInfo.getString(StringInfo.STR_NOT_RANKED);
						}
						else
						{
							myRankNum.text = getHeroesListResp.myRank + string.Empty;
						}

						// Example: with totalPage 3, loading page 0 sets currentPageNo to 0 and
						// passes false (1 >= 3 is false). Loading page 2 sets it to 2 and passes
						// true (3 >= 3), marking the last page.
						currentPageNo ++;
						rankListManager.addRankList_hero(getHeroesListResp.heroesList, currentPageNo + 1 >= getHeroesListResp.totalPage);
					}
					else
					{
						// When there are no entries on the first page, the toast says there is no
						// ranking data. On later pages it says there is no more, and the load-more
						// control is repositioned.
						string tip = StringInfo.getString(StringInfo.STR_NO_RANK_INFO);
						if(currentPageNo != -1)
						{
							tip = StringInfo.getString(StringInfo.STR_NO_MORE_INFO);
							rankListManager.repositionLoadMore(true);
						}
						Toast.showToast(tip, ToastConfig.ToastShowLength.longLen);
					}
					
				}
				else
				{
					// The server reported an error, so its message is shown and the paging state
					// is kept.
					Toast.showToast(getHeroesListResp.errorMessage,ToastConfig.ToastShowLength.longLen);

				}
					break;

				//处理宠物战力榜请求
				case (int) Protocol.MessageID.GET_COMBAT_POWER_DAREN_LIST_RESP:
					// Same flow as the heroes branch, except the power list also passes
					// rankAdvanceList to the list manager.
					GetCombatPowerDarenListResp getCombatPowerDarenList = (GetCombatPowerDarenListResp) msg.message;
				if(getCombatPowerDarenList.errorCode == 0)
				{
					if(getCombatPowerDarenList.combatPowerDarenList != null && getCombatPowerDarenList.combatPowerDarenList.Count > 0)
					{
						if(currentPageNo == -1)
						{
							setContentViewEnable(true);
						}
						
						if(getCombatPowerDarenList.myRank == 0)
						{
							myRankNum.text = StringInfo.getString(StringInfo.STR_NOT_RANKED);
						}
						else
						{
							myRankNum.text = getCombatPowerDarenList.myRank + string.Empty;
						}

						currentPageNo ++;
						rankListManager.addRankList_power(getCombatPowerDarenList.combatPowerDarenList, currentPageNo + 1 >= getCombatPowerDarenList.totalPage, getCombatPowerDarenList.rankAdvanceList);
					}
					else
					{
						string tip = StringInfo.getString(StringInfo.STR_NO_RANK_INFO);
						if(currentPageNo != -1)
						{
							tip = StringInfo.getString(StringInfo.STR_NO_MORE_INFO);
							rankListManager.repositionLoadMore(true);
						}
						Toast.showToast(tip, ToastConfig.ToastShowLength.longLen);
					}
				}
				else
				{
					Toast.showToast(getCombatPowerDarenList.errorMessage,ToastConfig.ToastShowLength.longLen);

				}
					break;
				
				//处理等级飞升榜请求
				case (int) Protocol.MessageID.GET_PLAYER_LEVEL_LIST_RESP:
					// Same flow as the heroes branch, for the level board.
					GetPlayerLevelListResp getPlayerLevelList = (GetPlayerLevelListResp) msg.message;
				if(getPlayerLevelList.errorCode == 0)
				{
					if(getPlayerLevelList.playerLevelList != null && getPlayerLevelList.playerLevelList.Count > 0)
					{
						if(currentPageNo == -1)
						{
							setContentViewEnable(true);
						}
						
						if(getPlayerLevelList.myRank == 0)
						{
							myRankNum.text = StringInfo.getString(StringInfo.STR_NOT_RANKED);
						}
						else
						{
							myRankNum.text = getPlayerLevelList.myRank + string.Empty;
						}

						currentPageNo ++;
						rankListManager.addRankList_level(getPlayerLevelList.playerLevelList, currentPageNo + 1 >= getPlayerLevelList.totalPage);
					}
					else
					{
						string tip = StringInfo.getString(StringInfo.STR_NO_RANK_INFO);
						if(currentPageNo != -1)
						{
							tip = StringInfo.getString(StringInfo.STR_NO_MORE_INFO);
							rankListManager.repositionLoadMore(true);
						}
						Toast.showToast(tip, ToastConfig.ToastShowLength.longLen);
					}
				}
				else
				{
					Toast.showToast(getPlayerLevelList.errorMessage,ToastConfig.ToastShowLength.longLen);

				}
					break;
				
				//处理竞技达人榜请求
				case (int) Protocol.MessageID.GET_HONOR_INTEGRATION_LIST_RESP:
					// Same flow as the heroes branch, for the battle board.
					GetHonorIntegrationListResp getHonorIntegrationList = (GetHonorIntegrationListResp) msg.message;
				if(getHonorIntegrationList.errorCode == 0)
				{
					if(getHonorIntegrationList.honorIntegrationList != null && getHonorIntegrationList.honorIntegrationList.Count > 0)
					{
						if(currentPageNo == -1)
						{
							setContentViewEnable(true);
						}

						if(getHonorIntegrationList.myRank == 0)
						{
							myRankNum.text = StringInfo.getString(StringInfo.STR_NOT_RANKED);
						}
						else
						{
							myRankNum.text = getHonorIntegrationList.myRank + string.Empty;
						}
						currentPageNo ++;
						rankListManager.addRankList_battle(getHonorIntegrationList.honorIntegrationList, currentPageNo + 1 >= getHonorIntegrationList.totalPage);
					}
					else
					{
						string tip = StringInfo.getString(StringInfo.STR_NO_RANK_INFO);
						if(currentPageNo != -1)
						{
							tip = StringInfo.getString(StringInfo.STR_NO_MORE_INFO);
							rankListManager.repositionLoadMore(true);
						}
						Toast.showToast(tip, ToastConfig.ToastShowLength.longLen);
					}
				}
				else
				{
					Toast.showToast(getHonorIntegrationList.errorMessage,ToastConfig.ToastShowLength.longLen);
					
				}
					break;

				//处理巢穴排行榜列表
				case (int) MessageID.GET_CAVE_RANK_RESP:
					// Same flow as the heroes branch, for the cave board.
					GetCaveRankResp resp = (GetCaveRankResp)msg.message;
					if (resp.errorCode == 0)
					{
					if(resp.playerCaveRankList != null && resp.playerCaveRankList.Count > 0)
					{
						if(currentPageNo == -1)
						{
							setContentViewEnable(true);
						}
						
						if(resp.myRank == 0)
						{
							myRankNum.text = StringInfo.getString(StringInfo.STR_NOT_RANKED);
						}
						else
						{
							myRankNum.text = resp.myRank + string.Empty;
						}
						currentPageNo ++;
						rankListManager.addRankList_cave(resp.playerCaveRankList, currentPageNo + 1 >= resp.totalPage);
					}
					else
					{
						string tip = StringInfo.getString(StringInfo.STR_NO_RANK_INFO);
						if(currentPageNo != -1)
						{
							tip = StringInfo.getString(StringInfo.STR_NO_MORE_INFO);
							rankListManager.repositionLoadMore(true);
						}
						Toast.showToast(tip, ToastConfig.ToastShowLength.longLen);
					}
				}
				else
				{
					Toast.showToast(resp.errorMessage,ToastConfig.ToastShowLength.longLen);
					
				}
					break;
			}
		}
		else
		{
			 Waiting.HideWaiting();
		}
	}
}
