/*
 * Runs a scripted demo battle: an intro movie, then the background and both sides' models loaded
 * behind a loading screen, then rounds and actions read from BattleProcess and played one by one.
 * Dialogs come from PersistenceGameData by phase and round: phase 1 round 0 before the fight,
 * phase 2 after each round (keyed by the 1-based round), and phase 3 round 0 after the closing
 * movie. When a dialog shows, the running coroutine stops, and the talk-end handler unsubscribes
 * itself and starts the next stage. The end is loading the ChoosePlant scene, and OnDestroy undoes
 * the time and model setup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


/// <summary>
/// Registered with BackDealManager from Awake until OnDestroy.
/// </summary>
public class BattleDemoSceneManager : BackDeal{

	public UIAtlas m_yellowAltas;
	public UIAtlas m_greenAltas;
	
	public BattleUI 		UI_Battle;
	public BattleDemoTalk	UI_Talk;
	public Camera 			Battle_Camera;
	
	private GameObject 		m_BattleGround;
	
	private List<GameObject> m_plantList;
	
	/// <summary>
	/// Read in Awake, before Start changes the time scale, so Start and OnDestroy can restore the
	/// unscaled physics step.
	/// </summary>
	private float m_defaultFixedDeltaTime;
	
	public UISkillDescLayer m_UISkillDescLayer;
	// Use this for initialization
	void Awake () {
		BackDealManager.getInstance().Add(this);
		m_defaultFixedDeltaTime = Time.fixedDeltaTime;
		//初始化阵容
		m_plantList = new List<GameObject>();
	}
	
	// Use this for initialization
	void Start () {
	    
	    //设置视不同比例手机
		float screenWidth = 1.43f;
		float width = (float)Screen.width / (float)Screen.height;
		// Aspect threshold example: 1920x1080 gives 1.78, above 1.43, so the closer camera;
		// 1024x768 gives 1.33, so the farther, higher camera. Both branches use the same rotation
		// and field of view.
		if(width > screenWidth){
			Battle_Camera.transform.position = new Vector3(-10f, 11.5f, -16f);
			Battle_Camera.transform.eulerAngles = new Vector3(30f, 30f, -1f);
			Battle_Camera.fieldOfView = 38;
		}else{
			Battle_Camera.transform.position = new Vector3(-11.5f, 14f, -19.5f);
			Battle_Camera.transform.eulerAngles = new Vector3(30f, 30f, -1f);
			Battle_Camera.fieldOfView = 38;
		}
		// Runs at 1.5x for the whole scene but keeps the unscaled physics step, so physics steps
		// come 1.5 times as often in real time.
		Time.timeScale = 1.5f;
		Time.fixedDeltaTime = m_defaultFixedDeltaTime;
		UI_Battle.gameObject.SetActive(true);
		UI_Talk.gameObject.SetActive(false);
		UI_Battle.setSkipBtnVisible(false);
		
		SoundPlayer.getInstance().stopBgMusic();
		// The events logged on either side of the call mark the start and end of the first movie.
		JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_PLAY_CG1, "before");
		Handheld.PlayFullScreenMovie("cg/1.mp4", Color.black, FullScreenMovieControlMode.Hidden);
		JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_PLAY_CG1, "End");
		SoundPlayer.getInstance().playBgMusicById(1001);
		// Music 1001 plays during loading until initBattle switches to 1008.
		StartCoroutine(initBattle());
	}
	
	void OnDestroy(){
		Time.timeScale = 1f;
		Time.fixedDeltaTime = m_defaultFixedDeltaTime;
		BackDealManager.getInstance().Del(this);
		// Frees every model made in loadModels plus the background, then unloads assets no longer
		// referenced.
		foreach(GameObject plant in m_plantList){
			Destroy(plant);
		}
		m_plantList.Clear();
		Destroy(m_BattleGround);
		m_BattleGround = null;
		Resources.UnloadUnusedAssets();
	}
	
	private IEnumerator initBattle(){
		JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_PLAY_FIGHT, "play battle");
		Loading.ShowLoading(Loading.LOADING_DEMO);
		yield return StartCoroutine(loadModels());
		SoundPlayer.getInstance().playBgMusicById(1008);
		Loading.HideLoading();
		// If the opening dialog exists and has content, the battle waits for onBeginTalkEnd;
		// otherwise it starts at once.
		const_battledemo_dialog dialog = PersistenceGameData.GetInstance().getBattleDemoDialogByPhaseAndRound(1, 0);
		if(dialog != null){
			List<const_dialog_content> content = PersistenceGameData.GetInstance().getDialogContentByDialogId(dialog.dialog_content_id);
			if(content != null && content.Count > 0){
				UI_Talk.gameObject.SetActive(true);
				UI_Talk.startTalk(dialog.bg_id, content);
				UI_Talk.onTalkEndNotify += onBeginTalkEnd;
				// Stops here so battleProcess is started only once, by the talk-end handler.
				yield break;
			}
		}			
		StartCoroutine(battleProcess());
	}
	
	//加载阵容模型
	private IEnumerator loadModels(){
		// Keeps the loading screen up for at least 2 seconds plus 0.5: if loading takes 0.8 s, it
		// waits 1.2 s and then 0.5 s.
		float startTime = Time.realtimeSinceStartup;
		ModelLoader bgloader = new ModelLoader(BattleProcess.getInstance().getBackGroundId());
		yield return StartCoroutine(bgloader.createGameObject());
		m_BattleGround = bgloader.getGameObject();
		// Falls back to model id 1 when the configured background yields no object.
		if(m_BattleGround == null){
			ModelLoader bgloader1 = new ModelLoader(1);
			yield return StartCoroutine(bgloader1.createGameObject());
			m_BattleGround = bgloader1.getGameObject();
			bgloader1 = null;
		}
		bgloader = null;
		//加载左方NPC
		foreach(NPCInfo info in BattleProcess.getInstance().getLeftNpcInfoList()){
			ModelLoader loader = new ModelLoader(info.npcId);
			yield return StartCoroutine(loader.createGameObject());
			GameObject plant = loader.getGameObject();
			loader = null;
			// Left NPCs are set up and stored before any right NPC is loaded.
			initPlant(plant, info, BattleConfig.BattleSide.LeftSide);
			m_plantList.Add(plant);
		}
		
		//加载右方NPC
		foreach(NPCInfo info in BattleProcess.getInstance().getRightNpcInfoList()){
			ModelLoader loader = new ModelLoader(info.npcId);
			yield return StartCoroutine(loader.createGameObject());
			GameObject plant = loader.getGameObject();
			loader = null;
			initPlant(plant, info, BattleConfig.BattleSide.RightSide);
			m_plantList.Add(plant);
		}
		float endTime = Time.realtimeSinceStartup;
		if(endTime - startTime < 2f){
			yield return new WaitForSeconds(2f - (endTime - startTime));
		}
		yield return new WaitForSeconds(0.5f);
	}
	//初始化NPC阵容
	private void initPlant(GameObject plant, NPCInfo info, BattleConfig.BattleSide side){
		plant.transform.position = calPositionByIndex(side, info.npcPos);
		if(side == BattleConfig.BattleSide.LeftSide){
			// Left NPCs turn 90 degrees and right NPCs 270, so the two sides face each other.
			plant.transform.Rotate(new Vector3(0f, 1f, 0f), 90f);
		}else{
			plant.transform.Rotate(new Vector3(0f, 1f, 0f), 270f);
		}
		plant.GetComponent<PlantAnimation>().CameraAnchorPoint.enabled = false;
		
		//头像
		HUDAltasNum hud = UI_Battle.addHUDAltasNum(plant.GetComponent<PlantAnimation>().HpBarAnchorPoint);
		hud.m_greenAltas = m_greenAltas;
		hud.m_yellowAltas = m_yellowAltas;
		PlantBar bar = UI_Battle.addHUDBar(plant.GetComponent<PlantAnimation>().HpBarAnchorPoint);
		// BattleNPC is set up with its HUD number and bar before being registered. showAction
		// later looks it up by owner and position.
		BattleNPC npc = plant.AddComponent<BattleNPC>();
		npc.initCharacter(info, hud, bar, side);
		plant.AddComponent<BattleAction>();
		if(side == BattleConfig.BattleSide.LeftSide){
			BattleProcess.getInstance().addLeftBattleNpc(info.npcPos, npc);
		}else{
			BattleProcess.getInstance().addRightBattleNpc(info.npcPos, npc);
		}
		npc.setNPCVisible(true);
		npc.getAnimationManager().playAnimation(BattleConfig.CharacterAnimation.Idel);
	}
	
	//战斗流程
	private IEnumerator battleProcess(){
		yield return new WaitForSeconds(0.5f);
		// After a mid-battle dialog a new run of this coroutine calls nextRound again, so how far
		// it goes on depends on BattleProcess's round state.
		while(BattleProcess.getInstance().nextRound()){
			// Round index is zero-based, so the first round shows 1 and looks up phase 2 dialog
			// round 1.
			UI_Battle.setRoundNumber(BattleProcess.getInstance().getCurrectRoundIndex() + 1);
			while(BattleProcess.getInstance().nextAction()){
				yield return StartCoroutine(showAction(BattleProcess.getInstance().getCurrectAction()));
				yield return new WaitForSeconds(0.1f);
			}
			const_battledemo_dialog dialog = PersistenceGameData.GetInstance().getBattleDemoDialogByPhaseAndRound(2, BattleProcess.getInstance().getCurrectRoundIndex() + 1);
			if(dialog != null){
				List<const_dialog_content> content = PersistenceGameData.GetInstance().getDialogContentByDialogId(dialog.dialog_content_id);
				if(content != null && content.Count > 0){
					UI_Talk.gameObject.SetActive(true);
					UI_Talk.startTalk(dialog.bg_id, content);
					UI_Talk.onTalkEndNotify += onMidTalkEnd;
					// Stops here. onMidTalkEnd starts a new run of this coroutine when the dialog
					// ends.
					yield break;
				}
			}
		}
		yield return new WaitForSeconds(1f);
		SoundPlayer.getInstance().stopBgMusic();
		UI_Talk.gameObject.SetActive(false);
		// Hides all battle UI and the camera before the closing movie.
		m_UISkillDescLayer.gameObject.SetActive(false);
		UI_Battle.gameObject.SetActive(false);
		Battle_Camera.gameObject.SetActive(false);
		JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_PLAY_CG2, "before");
		Handheld.PlayFullScreenMovie("cg/2.mp4", Color.black, FullScreenMovieControlMode.Hidden);
		JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_PLAY_CG2, "End");

		const_battledemo_dialog endDialog = PersistenceGameData.GetInstance().getBattleDemoDialogByPhaseAndRound(3, 0);
		if(endDialog != null){
			List<const_dialog_content> content = PersistenceGameData.GetInstance().getDialogContentByDialogId(endDialog.dialog_content_id);
			if(content != null && content.Count > 0){
				UI_Talk.gameObject.SetActive(true);
				UI_Talk.startTalk(endDialog.bg_id, content);
				UI_Talk.onTalkEndNotify += quitBattle;
				yield break;
			}
		}
		// With no closing dialog, it leaves at once, without waiting for a talk to end.
		quitBattle();
	}
	
	private void onBeginTalkEnd(){
		// Unsubscribes first so the handler runs only once and no second coroutine starts later.
		UI_Talk.onTalkEndNotify -= onBeginTalkEnd;
		UI_Talk.gameObject.SetActive(false);
		StartCoroutine(battleProcess());
	}
	
	private void onMidTalkEnd(){
		UI_Talk.onTalkEndNotify -= onMidTalkEnd;
		UI_Talk.gameObject.SetActive(false);
		StartCoroutine(battleProcess());		
	}
	
	private void quitBattle(){
		UI_Talk.onTalkEndNotify -= quitBattle;
		UI_Talk.gameObject.SetActive(false);
		CommonFunc.LoadNewLevel("ChoosePlant");
	}
		
	//展示技能释放
	/// <summary>
	/// 展示
	/// </summary>
	/// <returns>
	/// The action.
	/// </returns>
	/// <param name='actionInfo'>
	/// Action info.当前回合攻击信息
	/// </param>
	private IEnumerator showAction(BattleInfo actionInfo){
		//攻击者是否发动技能攻击
		bool skillattack = false;
		ShowSkill currectSkill  = null;
		// If several active skills are listed, the last one wins.
		foreach(ShowSkill skill in actionInfo.attacker.showSkillList){
			if(skill.skillType == (int)WorldSkill.WorldSkillType.Active){
				currectSkill = skill;
				skillattack = true;
			}
		}
		BattleNPC npcInfo = BattleProcess.getInstance().getBattleNpc(actionInfo.attacker.playerInfoId, actionInfo.attacker.npcPos);
		BattleAction currectAction = npcInfo.gameObject.GetComponent<BattleAction>();
		if(skillattack){
			m_UISkillDescLayer.gameObject.SetActive(true);
			// The skill banner runs on its own, and the fixed 1.5 s wait gives it time before the
			// attack starts.
			StartCoroutine(m_UISkillDescLayer.SetInfo(npcInfo.getNpcIconId(), npcInfo.getSide() == BattleConfig.BattleSide.RightSide));
			
			yield return new WaitForSeconds(1.5f);
			yield return StartCoroutine(currectAction.skillAttack(actionInfo, UI_Battle, currectSkill));
		}else{
			yield return StartCoroutine(currectAction.normalAttack(actionInfo, UI_Battle));
		}
		currectAction = null;
	}
	
	//得到当前npc站位
	private Vector3 calPositionByIndex(BattleConfig.BattleSide side, int index){
		Vector3 pos = BattleConfig.CenterPos;
		float sideVec = 0;
		if(side == BattleConfig.BattleSide.LeftSide){
			pos.x = -BattleConfig.SideDistance;
			sideVec = -BattleConfig.ColDistance;
		}
		else{
			pos.x = BattleConfig.SideDistance;
			sideVec = BattleConfig.ColDistance;
		}
		// Slots outside 1–9 keep the side-line column but still get a row from the mod-3 switch.
		switch(index){
			case 1:
			case 2:
			case 3:
				pos.x -= sideVec;
				break;
			case 7:
			case 8:
			case 9:
				pos.x += sideVec;
				break;
			default:
				break;
		}
		
		switch(index % 3){
			case 1:
				pos.z += BattleConfig.RowDistance;
				break;
			case 0:
				pos.z -= BattleConfig.RowDistance;
				break;
			default:
				break;
		}
		return pos;
	}
}
