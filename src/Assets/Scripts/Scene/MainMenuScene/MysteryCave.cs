/*
 * Runs the cave stage screen. On start it registers with the back-key, layer and guide managers,
 * shows a loading overlay and fills the static labels. It then loads the background in a coroutine
 * and either asks the server for cave info or reuses the cached MysteryCaveData. Two flags,
 * cleared by the coroutine and by the info response, let Update hide the overlay once both jobs
 * are done. Button handlers open dialogs or send requests through NetWorkManager, and every
 * request shares onNetworkResponse, which dispatches on the message code. A normal challenge loads
 * the battle scene, a quick challenge waits in resp_temp until challengeDidFinished shows the
 * settle panel, and a reset reloads the data and redraws the board.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MysteryCave : BackDeal
{
	public UILabel UILabel_Title;
	public UILabel UILabel_MaxStage;
	public UILabel UILabel_ResetNum;
	public UILabel UILabel_qChallenge;
	public UILabel UILabel_Challenge;
	public UILabel UILabel_Reset;
	public UILabel[] UILabel_StageNameBgs;
	
	public UILabel MaxStage;
	public UILabel ResetNum;
	public UIButton quickChallenge;
	
	public UISprite[] stage_icon;//UI精灵
	public UILabel[] stage_name;//UIlabel
	
	
	public Transform[] stage_rock;//石头
	public Transform currentFlag;
	
	/// <summary>
	/// Stays true from Start until loadBackground finishes, on either the main or the fallback
	/// model.
	/// </summary>
	private bool isLoadingBg;
	/// <summary>
	/// Cleared when the cave-info response arrives, on a network error other than code 121303, or
	/// at once when cached data is reused.
	/// </summary>
	private bool isRequestCaveInfo;
	
	/// <summary>
	/// Holds the last quick-challenge response so challengeDidFinished can read it when
	/// RequestProgress calls it back later.
	/// </summary>
	private QuickChallengeCaveResp resp_temp;
	
	public Camera m_camera;
	void Start()
	{
		CommonFunc.CreateUIChatRoomJustShowLayer(false);
		SoundPlayer.getInstance().playBgMusicById(1010);
		
		BackDealManager.getInstance().Add(this);
		LayerManager.getInstance().addLayer(gameObject);
		GuideManager.getInstance().AddStep(m_camera);
		// Both flags must be set before initMysteryCave, because its cached-data branch clears
		// isRequestCaveInfo at once; setting them afterwards would leave the loading overlay up
		// for good.
		isLoadingBg = true;
		isRequestCaveInfo = true;
		Loading.ShowLoading(Loading.LOADING_COMMON);
		initUILabelText();
		initMysteryCave();
	}
	
	void Update()
	{
		// HideLoading is called on every frame once both loads are done.
		if (!isLoadingBg && !isRequestCaveInfo)
		{
			Loading.HideLoading();
		}
	}
	
	public override void DealBackKey()
	{	
		// The back key takes the same path as the exit button and returns to the main menu scene.
		OnExit(null);
	}
	
	void initUILabelText()
	{
		UILabel_Title.text = StringInfo.getString(StringInfo.STR_CAVE_TITLE);
		UILabel_MaxStage.text = StringInfo.getString(StringInfo.STR_MAX_STAGE);
		UILabel_ResetNum.text = StringInfo.getString(StringInfo.STR_FREE_RESET);
		UILabel_qChallenge.text = StringInfo.getString(StringInfo.STR_QUICK_CHALLENGE);
		UILabel_Challenge.text = StringInfo.getString(StringInfo.STR_CHALLENGE);
		UILabel_Reset.text = StringInfo.getString(StringInfo.STR_RESET);
		
		// Every stage-name background label gets the same stage-number text.
		foreach (UILabel StageName in UILabel_StageNameBgs)
		{
			StageName.text = StringInfo.getString(StringInfo.STR_STAGE_NUM);
		}
	}

	IEnumerator loadBackground()
	{
		// Model 200 is tried first; if it yields no object, model 1 is loaded instead.
		ModelLoader bgloader = new ModelLoader(200);
		yield return StartCoroutine(bgloader.createGameObject());
		GameObject backGround = bgloader.getGameObject();
		if (backGround == null)
		{
			ModelLoader bgloader2 = new ModelLoader(1);
			yield return StartCoroutine(bgloader2.createGameObject());
			backGround = bgloader2.getGameObject();
			bgloader2 = null;
		}
		else
		{
			// The object named "200_04" is destroyed only when model 200 loaded.
			GameObject bigRock = GameObject.Find("200_04");
			if (bigRock)
			{
				Destroy(bigRock);
			}
		}
		bgloader = null;
		
		// Cleared after both branches, so Update can hide the overlay whichever model was used.
		isLoadingBg = false;
	}
	
	void initMysteryCave()
	{
		StartCoroutine(loadBackground());
		// NeedInit is set to false after a challenge response, just before the battle scene loads,
		// so coming back reuses the locally advanced data; it is then set to true again so the
		// next entry fetches from the server.
		if (MysteryCaveData.GetInstance().NeedInit)
		{
			requestGetMysteryCave();
		}
		else
		{
			updateMysteryCave();
			MysteryCaveData.GetInstance().NeedInit = true;
			isRequestCaveInfo = false;
		}
	}
	
	public void updateMysteryCave()
	{
		// Quick challenge is offered only once the best stage reaches 10.
		if (MysteryCaveData.GetInstance().MaxStage < 10)
		{
			quickChallenge.gameObject.SetActive(false);
		}
		else
		{
			quickChallenge.gameObject.SetActive(true);
		}
		
		//最高层数
		MaxStage.text = MysteryCaveData.GetInstance().MaxStage.ToString();
		
		//重置次数
		if (MysteryCaveData.GetInstance().FreeResetTimes != 0)
		{
			// A nonzero free count shows the free-reset label; otherwise the paid-reset label and
			// count are shown.
			UILabel_ResetNum.text = StringInfo.getString(StringInfo.STR_FREE_RESET);
			ResetNum.text = MysteryCaveData.GetInstance().FreeResetTimes.ToString();
		}
		else
		{
			UILabel_ResetNum.text = StringInfo.getString(StringInfo.STR_FEE_RESET);
			ResetNum.text = MysteryCaveData.GetInstance().FeeResetTimes.ToString();
		}
		
		//当前面板设置
		int currentStage = MysteryCaveData.GetInstance().CurrentStage;
		bool challengeAllStage = false;
		// A stage above 250 means every stage is cleared: the board is clamped to the last group,
		// which then shows all flags, and the current-stage marker is hidden.
		if (currentStage > 250)
		{
			challengeAllStage = true;
			currentStage = 250;
			currentFlag.gameObject.SetActive(false);
		}
		else
		{
			currentFlag.gameObject.SetActive(true);
		}
		// Stages are shown in groups of five. With currentStage 13: level 2, stages 11–15; rocks
		// 11 and 12 get flags, 13 and 14 skeletons, and 15 an elite because level 2 is even. With
		// currentStage 20: level 3, stages 16–20, and rock 20 is a boss because the level is odd.
		int level = (currentStage - 1) / 5;
		int starStage = level * 5 + 1;
		int endStage = starStage + 4;
		for (int i = 0; i < 5; i++)
		{
			int currentRock = starStage + i;
			stage_name[i].text = "" + currentRock;
			
			if (currentRock < currentStage)//已经挑战过了
			{
				showFlag(i);
			}
			else if (currentRock < endStage)//是小怪
			{
				showSkeleton(i);
			}
			else if (challengeAllStage)
			{
				showFlag(i);
			}
			else if (level % 2 == 0)
			{
				showElite(i);
			}
			else
			{
				showBoss(i);
			}
			
			// This runs after the show helper for the rock, so it uses that icon's new position: x
			// from the rock, y at the icon's top (position plus half its scale) plus 30.
			if (currentRock == currentStage)//当前挑战等级头像位置上移
			{
				currentFlag.localPosition = new Vector3(stage_rock[i].transform.localPosition.x,stage_icon[i].transform.localPosition.y 
					+ stage_icon[i].transform.localScale.y/2 +30);
			}
		}
	}
	
	//已经挑战过了
	void showFlag(int i)
	{
		// Icon size is set through localScale; these helpers differ in sprite, size and height
		// above the rock (70, 80, 90, 120), and the flag is also shifted 15 to the right.
		stage_icon[i].spriteName = "WanderCave_Image_1";	
		stage_icon[i].transform.localScale = new Vector3(117,126);
		stage_icon[i].transform.localPosition = new Vector3(stage_rock[i].localPosition.x + 15 ,stage_rock[i].localPosition.y+70);
	}
	
	//骷髅
	void showSkeleton(int i)
	{
		stage_icon[i].spriteName = "WanderCave_Image_2";	
		stage_icon[i].transform.localScale = new Vector3(79,130);
		stage_icon[i].transform.localPosition = new Vector3(stage_rock[i].localPosition.x, stage_rock[i].localPosition.y+80);
	}
	
	//精英
	void showElite(int i)
	{
		stage_icon[i].spriteName = "WanderCave_Image_3";	
		stage_icon[i].transform.localScale = new Vector3(137,167);
		stage_icon[i].transform.localPosition = new Vector3(stage_rock[i].localPosition.x, stage_rock[i].localPosition.y+90);
	}
	
	//BOSS
	void showBoss(int i)
	{
		stage_icon[i].spriteName = "WanderCave_Image_6";	
		stage_icon[i].transform.localScale = new Vector3(144,197);
		stage_icon[i].transform.localPosition = new Vector3(stage_rock[i].localPosition.x, stage_rock[i].localPosition.y+120);
	}
	
	void OnExit(GameObject go)
	{
		// The parameter is not used; DealBackKey passes null.
		CommonFunc.LoadNewLevel("MainMenuScene");
	}
	
	void OnRank(GameObject go)
	{
		// If the rank prefab fails to load, the button does nothing.
		GameObject rankLayer = (GameObject)Resources.Load("Prefab/RankLayer/Rank");		
		if(rankLayer != null){
			GameObject rankInst = (GameObject)GameObject.Instantiate(rankLayer);
			LayerManager.getInstance().addLayer(rankInst);
			Rank rank = rankInst.GetComponent<Rank>();
			rank.initRank(Rank.RankType.CAVE,null);		
		}
	}
	
	void OnTeam(GameObject go)
	{
		CommonFunc.CreateGameObjectByPath("Prefab/Common/TeamLayer/Team",null,new Vector3(0,0,0));
	}
	
	void OnLost(GameObject item)
	{
		// Opens the instruction layer with the cave's award title and text from the persisted
		// award config.
		GameObject instructionLayer = CommonFunc.CreateGameObjectByPath("Prefab/Common/AwardInstruction/UIInstructionLayer", null, new Vector3(0.0f,0.0f,-2.0f));
		UIInstructionLayer uiInstructionLayer = instructionLayer.GetComponent<UIInstructionLayer>();

		const_award_info info = PersistenceGameData.GetInstance().getAwardInfo(AwardInfoConfig.MYSTERY_CAVE_AWARD);
		uiInstructionLayer.SetInfo(info.award_title,info.award_content);
	}
	
	void OnChallenge(GameObject go)
	{
		// Past stage 250 nothing is sent; the player is offered a reset instead. This handler is
		// also the target of the quick-challenge fallback dialog.
		if (MysteryCaveData.GetInstance().CurrentStage > 250)
		{
			alertMaxStageReached();
			return;
		}
		requestPKNPC();
	}
	
	void OnQuickChallenge(GameObject go)
	{	
		if (MysteryCaveData.GetInstance().CurrentStage > 250)
		{
			alertMaxStageReached();
			return;
		}
		
		// Three outcomes: eligible VIP players send the quick request, eligible non-VIP players
		// get a prompt to open the VIP layer, and anyone not eligible is offered a normal
		// challenge.
		if (MysteryCaveData.GetInstance().IsQuickChallengeAvailable())
		{	
			if (UserData.GetInstance().GetPlayerInfo().vipEnable == 1)
			{
				requestQuickChallengeCave();
			}
			else
			{
				DialogBtnDefine okBtn = new DialogBtnDefine();
				okBtn.BtnText = StringInfo.getString(StringInfo.STR_TOBE_VIP);
				okBtn.ClickBtnListener = gameObject;
				okBtn.ClickFuncName = "OnVip";
				okBtn.obj = gameObject;
				
				DialogBtnDefine cancelBtn = new DialogBtnDefine();
				cancelBtn.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);
				
				DialogManager.showTwoBtnTextCommonDialog(StringInfo.getString(StringInfo.STR_TOBE_VIP_TIP), okBtn, cancelBtn);
			}
		}
		else
		{
			DialogBtnDefine okBtn = new DialogBtnDefine();
			okBtn.BtnText = StringInfo.getString(StringInfo.STR_NORMAL_CHALLENGE);
			okBtn.ClickBtnListener = gameObject;
			okBtn.ClickFuncName = "OnChallenge";
			okBtn.obj = gameObject;
			
			DialogBtnDefine cancelBtn = new DialogBtnDefine();
			cancelBtn.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);
			
			DialogManager.showTwoBtnTextCommonDialog(StringInfo.getString(StringInfo.STR_CHALLENGE_UNAVAILABLE_TIP1), okBtn, cancelBtn);
		}
	}
	
	void alertMaxStageReached()
	{
		DialogBtnDefine okBtn = new DialogBtnDefine();
		okBtn.BtnText = StringInfo.getString(StringInfo.STR_RESET);
		okBtn.ClickBtnListener = gameObject;
		// The dialog passes this screen's own gameObject as obj, which lets OnReset skip its extra
		// confirmation for a free reset.
		okBtn.ClickFuncName = "OnReset";
		okBtn.obj = gameObject;
		
		DialogBtnDefine cancelBtn = new DialogBtnDefine();
		cancelBtn.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);
		
		DialogManager.showTwoBtnTextCommonDialog(StringInfo.getString(StringInfo.STR_CHALLENGE_UNAVAILABLE_TIP2), okBtn, cancelBtn);
	}
	void OnVip()
	{
		CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/VIP/UIVIPLayer", null, new Vector3(0.0f,0.0f,-2.0f));
	}
	
	void OnReset(GameObject go)
	{
		// A cost of -1 shows a one-button notice and sends nothing. A cost of 0 is free and asks
		// for confirmation, unless go is this screen's object. A positive cost shows the price in
		// the dialog.
		int cost = MysteryCaveData.GetInstance().GetResetCost();
		
		if (cost == -1)
		{
			DialogBtnDefine ok = new DialogBtnDefine();
			ok.BtnText = StringInfo.getString(StringInfo.STR_OK);

			DialogManager.showOneBtnTextDialog(StringInfo.getString(StringInfo.STR_CAVE_RESET_TIP2), ok);
		}
		else if (cost == 0)
		{
			// go equals gameObject when the reset was started from alertMaxStageReached, where the
			// player has already agreed once.
			if (go == gameObject)
			{
				OnRestConfirm(cost);
			}
			else
			{
				DialogBtnDefine okBtn = new DialogBtnDefine();
				okBtn.BtnText = StringInfo.getString(StringInfo.STR_OK);
				okBtn.ClickBtnListener = gameObject;
				okBtn.ClickFuncName = "OnRestConfirm";
				okBtn.obj = cost;
				
				DialogBtnDefine cancelBtn = new DialogBtnDefine();
				cancelBtn.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);
				
				DialogManager.showTwoBtnTextCommonDialog(StringInfo.getString(StringInfo.STR_CAVE_RESET_TIP1), okBtn, cancelBtn);
			}
		}
		else
		{
			DialogBtnDefine okBtn = new DialogBtnDefine();
			okBtn.BtnText = StringInfo.getString(StringInfo.STR_RESET);
			okBtn.ClickBtnListener = gameObject;
			okBtn.ClickFuncName = "OnRestConfirm";
			okBtn.obj = cost;
			
			DialogBtnDefine cancelBtn = new DialogBtnDefine();
			cancelBtn.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);
			
			DialogManager.showTwoBtnTextCommonDialog(StringInfo.getString(StringInfo.STR_CAVE_RESET_TIP3) + 
				cost + StringInfo.getString(StringInfo.STR_CAVE_RESET_TIP4), okBtn, cancelBtn);
		}
	}
	
	void OnRestConfirm(int cost)
	{
		// Even a free reset goes through the balance check with cost 0. If the balance is too low,
		// the recharge dialog is opened instead of sending the request.
		if (CommonFunc.CheckDiamondBalance(cost))
		{
			requestResetMysteryCave();
		}
		else
		{
			CommonFunc.RechargeDialog(gameObject);
		}
	}
	
	void Recharge()
	{
		CommonFunc.Recharge(this.transform);
	}
	
	void requestGetMysteryCave()
	{
		GetMysteryCaveReq req = new GetMysteryCaveReq();
		req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
		// Every request in this class is sent on channel 20 with onNetworkResponse as its
		// callback.
		NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
	}
	
	void requestPKNPC()
	{
		Waiting.ShowWaiting();
		PKNPCReq req = new PKNPCReq();
		
		req.palyerArrayInfoList = UserInstanceData.GetInstance().GetPlayerArray();
        req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        req.token = UserData.GetInstance().GetPlayerInfoToken();
		
		InstancesInfo instancesInfo = new InstancesInfo();
		instancesInfo.instancesId = 100;
		instancesInfo.instancesMode = 2;
		
		InstancesStageInfo instancesStageInfo = new InstancesStageInfo();
		instancesStageInfo.instancesInfo = instancesInfo;
		// The stage id is narrowed to a byte; OnChallenge has already blocked stages above 250, so
		// the value fits.
		instancesStageInfo.stageId =  (byte)(MysteryCaveData.GetInstance().CurrentStage);
		
		req.instancesStageInfo = instancesStageInfo;
		
		NetWorkManager.getInstance().sendRequest(20,req,onNetworkResponse);
	}
	
	void requestQuickChallengeCave()
	{
		// Shows a progress bar for 2 seconds that calls challengeDidFinished when it ends; the
		// response is stored in resp_temp meanwhile.
		RequestProgress.show("正在挑战，请稍候。。。",2.0f, challengeDidFinished);
		
		QuickChallengeCaveReq req = new QuickChallengeCaveReq();
		req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
		
		NetWorkManager.getInstance().sendRequest(20,req,onNetworkResponse);
	}
	
	void requestResetMysteryCave()
	{
		Waiting.ShowWaiting();
		ResetMysteryCaveReq req = new ResetMysteryCaveReq();
		req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
		NetWorkManager.getInstance().sendRequest(20,req,onNetworkResponse);
	}
	
	
	void onNetworkResponse(TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message msg)
	{
		if(errorType == TaltaNex.Network.JR_NetContants.MessageError.NONE)
		{
			// Dispatches on the response code: 221301 cave info, 222003 battle, 221303 quick
			// challenge, 221302 reset.
			switch(msg.head.code)
			{
			case 221301:
				// Cleared before the error check, so a server error still lets the loading overlay
				// close.
				isRequestCaveInfo = false;
				GetMysteryCaveResp getCaveResp = (GetMysteryCaveResp)msg.message;
				if(getCaveResp.errorCode == 0 )
				{
					MysteryCaveData.GetInstance().InitMysteryCaveData(getCaveResp.playerMysteryCaveInfo);
					updateMysteryCave();
				}
				else
				{
					Toast.showToast(getCaveResp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
				}
				
				break;
			
			case 222003:
				PKNPCResp pkNpcResp = (PKNPCResp)msg.message;
				if(pkNpcResp.errorCode == 0 )
				{
					PVEBattleInfo.getInstance().initWithPKNPCResp(pkNpcResp);
					BattleProcess.getInstance().setPKInfo(pkNpcResp.pkInfo,pkNpcResp.attackerPkAdvanceNumInfoList,new List<PkAdvanceNumInfo>());
					
					// The boss and normal cave battle types are picked from the stage data, and
					// skipping the battle is hidden for non-VIP players.
					if (MysteryCaveData.GetInstance().IsBossStage())
					{
						BattleProcess.getInstance().setBattleType(BattleConfig.BattleType.PVE_Cave_Boss);
					}
					else
					{
						BattleProcess.getInstance().setBattleType(BattleConfig.BattleType.PVE_Cave_Normal);
					}
					
					if (UserData.GetInstance().GetPlayerInfo().vipEnable != 1)
					{
						BattleProcess.getInstance().setHideSkipBattle(true);
					}
					else
					{
					    BattleProcess.getInstance().setHideSkipBattle(false);
					}
					
					SpriteHouseData.GetInstance().UpdatePlantsInfo(pkNpcResp.livePlantLeveInfoList);
					SpriteHouseData.GetInstance().UpdatePlantsInfo(pkNpcResp.propertyArrayPlantDetailInfoList);
					
					// The winner is already known from the PK info, so the stage is advanced
					// locally before the battle scene loads.
					if (BattleProcess.getInstance().getWinnerId() == UserData.GetInstance().GetPlayerInfo().playerInfoId)
					{
						MysteryCaveData.GetInstance().UpdateCurrentStage(false);
					}

					MysteryCaveData.GetInstance().NeedInit = false;

					CommonFunc.LoadNewLevel("BattleScene");
				}
				else
				{
					Toast.showToast(pkNpcResp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
				}
				
				Waiting.HideWaiting();
				break;
			
			case 221303:
				resp_temp = (QuickChallengeCaveResp)msg.message;
				if (resp_temp.errorCode == 0)
				{
					// On success the progress bar is told the response has arrived. On error
					// challengeDidFinished is called at once and shows the toast.
					RequestProgress.resposeReceived();
				}
				else
				{
					challengeDidFinished();
				}
				break;
			
			case 221302:
				ResetMysteryCaveResp resetResp = (ResetMysteryCaveResp)msg.message;
				if (resetResp.errorCode == 0)
				{
					UserData.GetInstance().ChangeUserBalance(resetResp.balanceInfo);
					MysteryCaveData.GetInstance().InitMysteryCaveData(resetResp.playerMysteryCaveInfo);
					updateMysteryCave();
				}
				else
				{
					Toast.showToast(resetResp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
				}
				
				Waiting.HideWaiting();
				break;
			}
		}
		else if(msg.head.code == 121303){
			RequestProgress.hide();
		}else{
			isRequestCaveInfo = false;
			Waiting.HideWaiting();
		}
	}
	
	void challengeDidFinished()
	{
		RequestProgress.hide();

		// Plant data and balances are applied before the settle panel is built, so the panel is
		// created on top of updated state.
		if (resp_temp.errorCode == 0)
		{
			SpriteHouseData.GetInstance().UpdatePlantsInfo(resp_temp.livePlantLeveInfoList);
			SpriteHouseData.GetInstance().UpdatePlantsInfo(resp_temp.propertyArrayPlantDetailInfoList);
			
			UserData.GetInstance().ChangeUserBalance(resp_temp.balanceInfoList);
			
			GameObject instructionLayer =CommonFunc.CreateGameObjectByPath("Prefab/SettleScene/SettleUI",null,new Vector3(0.0f,0.0f,-2.0f));
			SettleUI settleUI = instructionLayer.GetComponent<SettleUI>();

			List<SettlePlantInfo> plantList = new List<SettlePlantInfo>();

			bool _isReachMaxLevel = false;//判断是否有宠物到Max级别未进阶的
			for(int i = 0;i < resp_temp.livePlantLeveInfoList.Count;i++)
			{
				SettlePlantInfo plant = new SettlePlantInfo();
				
				// Static plant data comes from the persisted table by npcId; level and experience
				// come from the response.
				cap_plant _plant = PersistenceGameData.GetInstance().GetPlantById(resp_temp.livePlantLeveInfoList[i].npcId);
				
				plant.plantFamily = _plant.family;
				plant.plantIconId = _plant.plant_icon;
				plant.plantId = _plant.plant_id;
				plant.plantLevel = resp_temp.livePlantLeveInfoList[i].level;
				plant.plantName = _plant.plant_name;
				plant.plantExp = GetPlantExp(resp_temp.livePlantLeveInfoList[i].playerPlantId, resp_temp.playerPlantExpDeltaList);
				
				plantList.Add(plant);
				
				// A plant flagged as at max level counts only if its level is not 99.
				if (resp_temp.livePlantLeveInfoList[i].isReachMaxLevel == 1 && resp_temp.livePlantLeveInfoList[i].level != 99)
				{
					_isReachMaxLevel = true;
				}
			}
			
			bool _isArrReachMaxLevel = false;//判断阵形上有宠物到Max级别未进阶的
			List<PlayerPropertyArrayPlantExpInfo> attachArr = resp_temp.propertyArrayPlantDetailInfoList;
			// The formation plant list may be null; the flag stays false in that case.
			if( attachArr != null )
			{
				for(int i = 0;i < attachArr.Count;i++)
				{
					if (attachArr[i].isReachMaxLevel == 1 && attachArr[i].plantLevel != 99)
					{
						_isArrReachMaxLevel = true;
					}
				}
			}
			
			settleUI.initCaveQuickSettle(resp_temp.detalNb, 0, plantList, resp_temp.prizeInfo,null,_isReachMaxLevel,_isArrReachMaxLevel);
			
			// The stage advances with the quick flag and the board is redrawn, so the new current
			// stage and the quick-challenge button state show at once.
			MysteryCaveData.GetInstance().UpdateCurrentStage(true);
			updateMysteryCave();
		}
		else
		{
			Toast.showToast(resp_temp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
		}
	}
	
	void OnDestroy()
	{
		// Balances the Add in Start so the back-key manager drops this screen when it is
		// destroyed.
		BackDealManager.getInstance().Del(this);
	}
	
	int GetPlantExp(string plantPlayerId, List<PlayerPlantExpDelta> playerPlantExpDeltaList)
	{
		// Linear search that returns the first matching delta; a plant with no entry gets 0
		// experience.
		foreach (PlayerPlantExpDelta item in playerPlantExpDeltaList)
		{
			if (plantPlayerId == item.playerPlantId)
			{
				return item.deltaExp;
			}
		}
		
		return 0;
	}
}
