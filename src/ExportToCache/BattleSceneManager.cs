/*
 * Runs the battle scene. It loads the background and one model per NPC from BattleProcess, places
 * each on a 3 by 3 grid per side, then replays the stored rounds and actions as coroutines.
 * Afterwards it shows the settlement screen or leaves the scene. Start picks a camera preset,
 * starts initBattle and subscribes OnRoundChange to BattleProcess, and OnDestroy reverses these
 * and destroys every spawned object. In normal and boss PVE battles, optional NPC dialogs run
 * before and after the fight and hand control back through onBeginTalkEnd and onEndTalkEnd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleSceneManager : BackDeal {

    public UIAtlas m_yellowAltas;
    public UIAtlas m_greenAltas;

    public BattleUI UI_Battle;
    public SettleUI UI_Settle;

    public Camera Battle_Camera;
    private GameObject m_BattleGround;

    /// <summary>
    /// Every spawned NPC model is kept here so showSettle can hide them and OnDestroy can destroy
    /// them.
    /// </summary>
    private List<GameObject> m_plantList;

    /// <summary>
    /// The current dialog instance, set by showNpcTalk and removed by destroyTalkDialog.
    /// </summary>
    private GameObject talkDialog;


    public UISkillDescLayer m_UISkillDescLayer;

    /// <summary>
    /// Registers with BackDealManager; the matching Del call is in OnDestroy.
    /// </summary>
    void Awake() {
        BackDealManager.getInstance().Add( this );

        m_plantList = new List<GameObject> ();
    }

    void Start() {

        FriendRequestTipNotifyManager.getInstance().InBattelScene = true;

        BattleControl.getInstance().speedUpGame();

        UI_Battle.gameObject.SetActive (true);
        UI_Settle.gameObject.SetActive (false);

        // Screens wider than a width to height ratio of 1.43 use the first pair of camera presets;
        // 1920x1080, for example, gives 1.78. Narrower screens such as 1024x768 (1.33) use the
        // second pair, which sits farther back. Within a pair the preset is picked with equal
        // odds, since Next(0, 2) returns 0 or 1.
        float flagRate = 1.43f;
        float currentRate = (float)Screen.width / (float)Screen.height;
        if( currentRate > flagRate ){
            System.Random rand = new System.Random();
            int index = rand.Next( 0, 2 );
            if ( index == 0 ){
                 Battle_Camera.transform.position = new Vector3( 0.1f, 10.3f, -19.5f);
                 Battle_Camera.transform.eulerAngles = new Vector3( 22, 0, 0);
                 Battle_Camera.fieldOfView = 35.0f;
            }
            else{
                 Battle_Camera.transform.position = new Vector3( -9.8f, 11.5f, -16f);
                 Battle_Camera.transform.eulerAngles = new Vector3( 30, 30, -1);
                 Battle_Camera.fieldOfView = 38.0f;
            }
        }else{
            System.Random rand = new System.Random();
            int index = rand.Next( 0, 2 );
            if ( index == 0 ){
                 Battle_Camera.transform.position = new Vector3( 0.1f, 12.0f, -25f);
                 Battle_Camera.transform.eulerAngles = new Vector3( 22, 0, 0);
                 Battle_Camera.fieldOfView = 35.0f;
            }
            else{
                 Battle_Camera.transform.position = new Vector3( -11.5f, 14f, -19.5f);
                 Battle_Camera.transform.eulerAngles = new Vector3( 30, 30, -1);
                 Battle_Camera.fieldOfView = 38.0f;
            }
        }



        // The skip button starts hidden; OnRoundChange decides when to show it.
        UI_Battle.setSkipBtnVisible( false );
        StartCoroutine( initBattle() );
        // Subscribing after StartCoroutine is still early enough. initBattle yields while models
        // load, so no round can begin before this line runs.
        BattleProcess.getInstance().m_onRoundChange += this.OnRoundChange;     
    }

    /// <summary>
    /// round is counted from 1. For world boss and both PVP types the button appears from the first
    /// round; for every other type it appears only when round 3 starts and then stays. In all cases
    /// isHideSkipBattle keeps it hidden.
    /// </summary>
    void OnRoundChange( int round ){
        if (BattleProcess.getInstance ().getBattleType () == BattleConfig.BattleType.PVE_WorldBoss
            || BattleProcess.getInstance ().getBattleType () == BattleConfig.BattleType.PVP_Normal
            || BattleProcess.getInstance ().getBattleType () == BattleConfig.BattleType.PVP_Match) {
			if( BattleProcess.getInstance().isHideSkipBattle() ){
				UI_Battle.setSkipBtnVisible (false);
			}else{
                UI_Battle.setSkipBtnVisible (true);
            }
        }
        else if (round == 3) {
			if( BattleProcess.getInstance().isHideSkipBattle() ){
				UI_Battle.setSkipBtnVisible (false);
			}else{
                UI_Battle.setSkipBtnVisible (true);
            }
        }
    }

    /// <summary>
    /// The unsubscribe matters because BattleProcess is a static singleton that outlives this
    /// scene. If the handler stayed attached, the next battle would call into this destroyed
    /// manager.
    /// </summary>
    void OnDestroy() {

        FriendRequestTipNotifyManager.getInstance().InBattelScene = false;

        BattleControl.getInstance().NormalSpeedGame();


        BattleProcess.getInstance().m_onRoundChange -= this.OnRoundChange;
        BackDealManager.getInstance().Del( this );
        foreach (GameObject plant in m_plantList) {
            GameObject.Destroy (plant);
        }
        m_plantList.Clear ();

        GameObject.Destroy (m_BattleGround);
        m_BattleGround = null;

        // Frees assets that only the destroyed models and background referenced.
        Resources.UnloadUnusedAssets ();
    }
        
    /// <summary>
    /// The loading screen covers only model loading. For normal and boss PVE, checkNeedNpcTalk(1)
    /// may return a pre-battle dialog; the replay then starts from onBeginTalkEnd instead of here.
    /// </summary>
    IEnumerator initBattle() {
        Loading.ShowLoading (Loading.LOADING_COMMON);
        yield return StartCoroutine (loadModels ());
        Loading.HideLoading ();
        playBattleBGM ();


        yield return new WaitForSeconds( 0.5f );




        if( BattleProcess.getInstance().getBattleType() == BattleConfig.BattleType.PVE_Normal ||
            BattleProcess.getInstance().getBattleType() == BattleConfig.BattleType.PVE_Boss ){
            List<const_dialog_content> talkContentList = UserTaskData.GetInstance().checkNeedNpcTalk(1);
            if( talkContentList == null ){
                 StartCoroutine( battleProcess () );
            }
            else{
                 showNpcTalk( talkContentList, onBeginTalkEnd );
            }
        }
        else{
             StartCoroutine( battleProcess () );
        }
    }

    /// <summary>
    /// Background and NPC models load one after another, each awaited before the next starts. If
    /// the background id yields no object, model id 1 is loaded in its place.
    /// </summary>
    IEnumerator loadModels() {
        float startTime = Time.realtimeSinceStartup;

        ModelLoader bgloader = new ModelLoader( BattleProcess.getInstance().getBackGroundId() );
        yield return StartCoroutine( bgloader.createGameObject() );
        m_BattleGround = bgloader.getGameObject();

        if( m_BattleGround == null ){
             ModelLoader bgloader2 = new ModelLoader( 1 );
             yield return StartCoroutine( bgloader2.createGameObject() );
             m_BattleGround = bgloader2.getGameObject();
             bgloader2 = null;
        }
         
        bgloader = null;

        // The left side loads before the right side; both lists come from the dictionaries built
        // in setPKInfo.
        foreach (NPCInfo info in BattleProcess.getInstance().getLeftNpcInfoList()) {
            ModelLoader loader = new ModelLoader (info.npcId);
            yield return StartCoroutine (loader.createGameObject ());
            GameObject plant = loader.getGameObject ();
            loader = null;
            initPlant (plant, info, BattleConfig.BattleSide.LeftSide);
            m_plantList.Add (plant);
        }
        foreach (NPCInfo info in BattleProcess.getInstance().getRightNpcInfoList()) {
            ModelLoader loader = new ModelLoader (info.npcId);
            yield return StartCoroutine (loader.createGameObject ());
            GameObject plant = loader.getGameObject ();
            loader = null;
            initPlant (plant, info, BattleConfig.BattleSide.RightSide);
            m_plantList.Add (plant);
        }

        // Pads short loads. If loading took under 2 seconds, it waits as long again: 0.8 s of
        // loading adds 0.8 s. Every case then adds a further 0.5 s, so loads of 2 seconds or more
        // get only that.
        float endTime = Time.realtimeSinceStartup;
        if ((endTime - startTime) < 2.0F) {
            yield return new WaitForSeconds (endTime - startTime);
        }

        yield return new WaitForSeconds( 0.5f );
    }

    /// <summary>
    /// Sets position and facing, and attaches a HUD number and an HP bar to the model's anchor. It
    /// then adds BattleNPC and BattleAction and registers the BattleNPC in BattleProcess under
    /// npcPos, so later actions can find it by player id and position. Left models turn 90 degrees
    /// about Y and right ones 270, so the two sides face each other.
    /// </summary>
    void initPlant( GameObject plant, NPCInfo info, BattleConfig.BattleSide side ){
        plant.transform.position = calPositionByIndex (side, info.npcPos);
        if (side == BattleConfig.BattleSide.LeftSide) {
            plant.transform.Rotate (new Vector3 (0, 1, 0), 90);
        } else {
            plant.transform.Rotate (new Vector3 (0, 1, 0), 270);
        }
        // Requires a PlantAnimation component on the loaded model; if GetComponent returns null,
        // this line and the HUD setup below throw.
        plant.GetComponent<PlantAnimation> ().CameraAnchorPoint.enabled = false;

        HUDAltasNum altask = UI_Battle.addHUDAltasNum (plant.GetComponent<PlantAnimation> ().HpBarAnchorPoint);
        altask.m_greenAltas = m_greenAltas;
        altask.m_yellowAltas = m_yellowAltas;
        PlantBar bar = UI_Battle.addHUDBar (plant.GetComponent<PlantAnimation> ().HpBarAnchorPoint);


        BattleNPC npc = plant.AddComponent<BattleNPC>();
        npc.initCharacter (info, altask, bar, side);
        plant.AddComponent<BattleAction> ();
        if (side == BattleConfig.BattleSide.LeftSide) {
            BattleProcess.getInstance().addLeftBattleNpc( info.npcPos, npc );
        } else {
            BattleProcess.getInstance().addRightBattleNpc( info.npcPos, npc );
        }

        npc.setNPCVisible (true);
        npc.getAnimationManager ().playAnimation (BattleConfig.CharacterAnimation.Idel);
    }

    /// <summary>
    /// Each action's animation is awaited before the next one begins. After the last round and a 1
    /// s pause, a normal or boss PVE win may show an after-battle dialog from checkNeedNpcTalk(2).
    /// Every other outcome goes straight to showSettle.
    /// </summary>
    IEnumerator battleProcess() {
        while( BattleProcess.getInstance().nextRound() ){
            UI_Battle.setRoundNumber( BattleProcess.getInstance().getCurrectRoundIndex()+1 );
            while( BattleProcess.getInstance().nextAction() ){
                yield return StartCoroutine( showAction( BattleProcess.getInstance().getCurrectAction() ) );
            }
        }

        yield return new WaitForSeconds (1.0f);

        if( BattleProcess.getInstance().getBattleType() == BattleConfig.BattleType.PVE_Normal ||
            BattleProcess.getInstance().getBattleType() == BattleConfig.BattleType.PVE_Boss ){
            if( BattleProcess.getInstance().getWinnerId() == UserData.GetInstance().GetPlayerInfoId() ){
                List<const_dialog_content> talkContentList = UserTaskData.GetInstance().checkNeedNpcTalk(2);
                if( talkContentList == null ){
                    showSettle();
                }
                else{
                    showNpcTalk( talkContentList, onEndTalkEnd );
                }
            }
            else{
                showSettle();
            }
        }
        else{
            showSettle();
        }
    }

    /// <summary>
    /// Closes the dialog, then resumes where the flow paused: this callback starts the replay, and
    /// onEndTalkEnd opens the settlement.
    /// </summary>
    void onBeginTalkEnd(){
        destroyTalkDialog();
         StartCoroutine ( battleProcess () );
    }

    void onEndTalkEnd(){
        destroyTalkDialog();
        showSettle();
    }

    void destroyTalkDialog(){
        if (talkDialog != null) {
            LayerManager.removeLayer (talkDialog);
            GameObject.Destroy (talkDialog);
        }
    }

    /// <summary>
    /// 1004 applies to any type not listed. Random.Range with int bounds (1, 3) returns 1 or 2, so
    /// each two-track case picks one of its tracks with equal odds.
    /// </summary>
    void playBattleBGM() {
        int bgmId = 1004;
        switch (BattleProcess.getInstance().getBattleType()) {
            case BattleConfig.BattleType.PVE_Normal :
            case BattleConfig.BattleType.PVE_Activitiy :
                bgmId = UnityEngine.Random.Range(1, 3) == 1 ? 1004 : 1005;
            break;
            case BattleConfig.BattleType.PVE_Boss :
                bgmId = UnityEngine.Random.Range(1, 3) == 1 ? 1007 : 1008;
            break;
            case BattleConfig.BattleType.PVE_Cave_Normal :
            case BattleConfig.BattleType.PVE_Cave_Boss :
                bgmId = 1012;
            break;
            case BattleConfig.BattleType.PVP_Normal :
            case BattleConfig.BattleType.PVP_Match :
                bgmId = 1006;
            break;
            case BattleConfig.BattleType.PVE_WorldBoss :
                bgmId = 1009;
            break;
        }
        SoundPlayer.getInstance().playBgMusicById (bgmId);
    }

    /// <summary>
    /// The loop has no break, so if several entries have skillType 1 the last one is used. A skill
    /// action shows the skill banner for 1.5 s before the skill animation; otherwise a normal
    /// attack plays. The attacker is looked up in BattleProcess by player id and position.
    /// </summary>
    IEnumerator showAction( BattleInfo actionInfo ){
        bool skillattack = false;
        ShowSkill currectSkill = null;
        foreach (ShowSkill skill in actionInfo.attacker.showSkillList) {
            if( skill.skillType == 1 ){
                currectSkill = skill;
                skillattack = true;
            }
        }
        BattleNPC npcInfo = BattleProcess.getInstance().getBattleNpc (
            actionInfo.attacker.playerInfoId, actionInfo.attacker.npcPos);
        BattleAction currectAction = npcInfo.gameObject.GetComponent<BattleAction> ();
        if (skillattack) {

            m_UISkillDescLayer.gameObject.SetActive (true);
            // The banner coroutine is not awaited; the fixed 1.5 s wait paces it. The flag tells
            // it whether the attacker is on the right side.
            StartCoroutine (m_UISkillDescLayer.SetInfo (npcInfo.getNpcIconId (), (npcInfo.getSide () == BattleConfig.BattleSide.RightSide)));
            yield return new WaitForSeconds( 1.5f );
             yield return StartCoroutine( currectAction.skillAttack( actionInfo, UI_Battle, currectSkill ) );

        } else {
            yield return StartCoroutine( currectAction.normalAttack( actionInfo, UI_Battle ) );
        }
        currectAction = null;
    }

    /// <summary>
    /// Maps positions 1 to 9 onto a 3 by 3 grid, mirrored per side. Positions 1 to 3 sit nearest
    /// the center line and 7 to 9 farthest, and index mod 3 picks z: 1, 4 and 7 at +4, 3, 6 and 9
    /// at -4. For left index 7: x = -5.5 + (-2.5) = -8.0, and 7 % 3 = 1 gives center z + 4. For
    /// right index 2: x = 5.5 - 2.5 = 3.0, and z is unchanged.
    /// </summary>
    Vector3 calPositionByIndex( BattleConfig.BattleSide side, int index ){
        Vector3 position = BattleConfig.CenterPos;
        float stepX = 0.0f;
        if (side == BattleConfig.BattleSide.LeftSide) {
            position.x = -5.5f;
            stepX = -2.5f;
        }
        else {
            position.x = 5.5f;
            stepX = 2.5f;
        }
        switch (index) {
            case 1  :
            case 2 :
            case 3 :
                position.x -= stepX;
                break;
            case 7 :
            case 8 :
            case 9 :
                position.x += stepX;
                break;
        }
        switch (index % 3) {
            case 1 :
                position.z += 4;
                break;
            case 0 :
                position.z -= 4;
                break;
        }
        return position;
    }

    /// <summary>
    /// Ends the replay at once. StopAllCoroutines also halts any action animation or skill banner
    /// that was started from this component.
    /// </summary>
    private void OnSkipClick( GameObject obj ){
        StopAllCoroutines ();
        showSettle ();
    }

    /// <summary>
    /// Stops all coroutines itself, so it ends the same way whether it is reached from the skip
    /// button, the end of the replay or a dialog callback.
    /// </summary>
    private void showSettle(){
        m_UISkillDescLayer.gameObject.SetActive (false);
        UI_Battle.setSkipBtnVisible( false );
        StopAllCoroutines ();        
        foreach (GameObject plant in m_plantList) {
            plant.GetComponent<BattleNPC> ().setNPCVisible (false);
        }

        // A lost or drawn world boss fight skips the settlement screen and returns straight to the
        // world boss scene after SetIsNeedFlash(true).
        if (BattleProcess.getInstance().getBattleType() == BattleConfig.BattleType.PVE_WorldBoss) {
            bool isWin = true;
            if( BattleProcess.getInstance().getWinnerId() == 0 ||
                BattleProcess.getInstance().isDrawGame() ){
                isWin = false;
            }
                
            if( !isWin ){
                WorldBossData.getInstance().SetIsNeedFlash( true );
                CommonFunc.LoadNewLevel( "WorldBossScene" );
                return ;
            }
        }

        // Every PVE type takes this branch, world boss wins included.
        UserTaskData.GetInstance().checkCompleteToast();
        if ((BattleProcess.getInstance().getBattleType() == BattleConfig.BattleType.PVE_Boss)
            || (BattleProcess.getInstance().getBattleType() == BattleConfig.BattleType.PVE_Normal)
            || (BattleProcess.getInstance().getBattleType() == BattleConfig.BattleType.PVE_Cave_Boss)
            || (BattleProcess.getInstance().getBattleType() == BattleConfig.BattleType.PVE_Cave_Normal )
            || (BattleProcess.getInstance().getBattleType() == BattleConfig.BattleType.PVE_WorldBoss )
            || (BattleProcess.getInstance().getBattleType() == BattleConfig.BattleType.PVE_Activitiy )) {

            UI_Battle.gameObject.SetActive( false );
            UI_Settle.gameObject.SetActive( true );

            List<SettlePlantInfo> settlePlantInfoList = new List<SettlePlantInfo>();

            // For each plant in the list, name, icon and family come from SpriteHouseData by
            // playerPlantId, while level and gained exp come from the response. The lookup result
            // is used directly, so every id must be found there.
            List<PlayerPlantUpgradeInfo> playerPlantUpgradeInfoList = PVEBattleInfo.getInstance().getPlantLevelList();
            bool isHaveTuijianxuwei_1 = false;
            if( playerPlantUpgradeInfoList!=null ){
                for (int i=0; i < playerPlantUpgradeInfoList.Count; i++) {
                    SettlePlantInfo settleInfo = new SettlePlantInfo();

                    user_plant userPlant = SpriteHouseData.GetInstance().GetUserPlantByPlayerPlantId( playerPlantUpgradeInfoList[i].playerPlantId );

                    settleInfo.plantId = playerPlantUpgradeInfoList[i].npcId;
                    settleInfo.plantName = userPlant.GetPlantName();
                    settleInfo.plantIconId = userPlant.plantInfo.plantIconId; 
                    settleInfo.plantFamily = userPlant.plantDetail.family;
                    settleInfo.plantLevel = playerPlantUpgradeInfoList[i].level;
                    settleInfo.plantExp = playerPlantUpgradeInfoList[i].deltaExp;
                    settlePlantInfoList.Add(settleInfo);

                    // A plant flagged at max level whose level is not 99 sets the first flag. The
                    // second loop applies the same test to the property-array plants, and both
                    // flags go to initSingleSettle.
                    if( playerPlantUpgradeInfoList[i].isReachMaxLevel == 1
                        && playerPlantUpgradeInfoList[i].level != 99 ){

                         isHaveTuijianxuwei_1 = true;
                    }
                }
            }

            bool isHaveTuijianxuwei_2 = false;
            List<PlayerPropertyArrayPlantExpInfo> propertyArrayPlantExpInfoList = PVEBattleInfo.getInstance().getPropertyPlantLevelList();
            if( propertyArrayPlantExpInfoList!=null ){
                for( int i=0; i<propertyArrayPlantExpInfoList.Count; i++ ){
                    if( propertyArrayPlantExpInfoList[i].isReachMaxLevel == 1 && 
                        propertyArrayPlantExpInfoList[i].plantLevel != 99 ){
                        isHaveTuijianxuwei_2 = true;
                    }
                }
            }




            // In PVE a winner id of 0 or a draw counts as a loss; any other winner id counts as a
            // win.
            bool isWin = true;
            if( BattleProcess.getInstance().getWinnerId() == 0 ||
                BattleProcess.getInstance().isDrawGame() ){
                isWin = false;
            }
                
            UI_Settle.initSingleSettle( BattleProcess.getInstance().getDeltaMoney(), BattleProcess.getInstance().getDeltaHonorPoint(), BattleProcess.getInstance().getStarLevel(), isWin, settlePlantInfoList, PVEBattleInfo.getInstance().getLootList(), quitBattle, isHaveTuijianxuwei_1,isHaveTuijianxuwei_2);
        }
        else if( BattleProcess.getInstance().getBattleType() == BattleConfig.BattleType.PVP_Normal
                || BattleProcess.getInstance().getBattleType() == BattleConfig.BattleType.PVP_Match) {

            UI_Battle.gameObject.SetActive (false);
            UI_Settle.gameObject.SetActive (true);

            List<SettlePlantInfo> settlePlantInfoList = new List<SettlePlantInfo>();


            List<NPCInfo> npcInfoList = null;
            // Shows the local player's own team: the attacker list when they attacked, otherwise
            // the resister list. Both are read from PVPBattleInfo rather than BattleProcess, and
            // exp is always 0.
            if( UserData.GetInstance().GetPlayerInfoId() == PVPBattleInfo.getInstance().getPVPPKResp().pkInfo.attackerPlayerInfo.playerInfoId ){
                npcInfoList = PVPBattleInfo.getInstance().getPVPPKResp().pkInfo.attackerNpcInfoList;               
            }
            else{
                npcInfoList = PVPBattleInfo.getInstance().getPVPPKResp().pkInfo.resisterNpcInfoList;               
            }

            if( npcInfoList!=null ){
                for (int i=0; i < npcInfoList.Count; i++) {
                    SettlePlantInfo settleInfo = new SettlePlantInfo();
                    settleInfo.plantId = npcInfoList[i].npcId;
                    settleInfo.plantName = npcInfoList[i].npcName;
                    settleInfo.plantIconId = npcInfoList[i].npcIconId; 
                    settleInfo.plantFamily = npcInfoList[i].family;
                    settleInfo.plantLevel = npcInfoList[i].npcLevel;
                    settleInfo.plantExp = 0;
                    settlePlantInfoList.Add(settleInfo);
                }     
            }
            // In PVP the fight counts as a win only when the winner is the local player's id; a
            // draw is a loss.
            bool isWin = true;
            if( BattleProcess.getInstance().getWinnerId() != UserData.GetInstance().GetPlayerInfoId() ||
                BattleProcess.getInstance().isDrawGame() ){
                isWin = false;
            }

            // PVP passes no loot list and sets both max-level flags to false.
            UI_Settle.initSingleSettle( BattleProcess.getInstance().getDeltaMoney(), BattleProcess.getInstance().getDeltaHonorPoint(), BattleProcess.getInstance().getStarLevel(), isWin, settlePlantInfoList, null, quitBattle,false,false);
        }
    }

    /// <summary>
    /// Loads the dialog prefab, adds it as a layer and starts it at index 0. It then subscribes the
    /// callback that continues the battle flow when the talk ends.
    /// </summary>
    void showNpcTalk( List<const_dialog_content> talkContentList, BattleDemoTalk.onTalkEndDelegate onTalkEnd ){
        talkDialog = (GameObject)Instantiate (Resources.Load ("Prefab/BattleScene/TalkUI"));
        LayerManager.getInstance ().addLayer (talkDialog);
        BattleDemoTalk talk = talkDialog.GetComponent<BattleDemoTalk> ();
        talk.startTalk (0, talkContentList);
        talk.onTalkEndNotify += onTalkEnd;
    }

    /// <summary>
    /// Passed to the settlement screen as its exit action. Normal and boss PVE wins call
    /// SetCurrentNotClearStage before returning; activity battles return to the same scene without
    /// that call. Each other type loads its own scene, and a type not matched here does nothing.
    /// </summary>
    void quitBattle(){
        if( BattleProcess.getInstance().getBattleType() == BattleConfig.BattleType.PVE_Normal
         || BattleProcess.getInstance().getBattleType() == BattleConfig.BattleType.PVE_Boss
         || BattleProcess.getInstance().getBattleType() == BattleConfig.BattleType.PVE_Activitiy ){

             if (BattleProcess.getInstance ().getBattleType () != BattleConfig.BattleType.PVE_Activitiy &&
                BattleProcess.getInstance().getWinnerId() == UserData.GetInstance().GetPlayerInfoId() ){
                 CurrectInstanceInfo.getInstance ().SetCurrentNotClearStage ();
             }
             CommonFunc.LoadNewLevel( "InstanceScene" );
        }
        else if( BattleProcess.getInstance().getBattleType() == BattleConfig.BattleType.PVE_Cave_Normal ||
                 BattleProcess.getInstance().getBattleType() == BattleConfig.BattleType.PVE_Cave_Boss ){
             CommonFunc.LoadNewLevel( "MysteryCaveScene" );
        }
        else if( BattleProcess.getInstance().getBattleType() == BattleConfig.BattleType.PVP_Normal ){
             MatchMainLayer.SetIsDirectEnterMatch( true );
             CommonFunc.LoadNewLevel( "MatchScene" );
        }
        else if( BattleProcess.getInstance().getBattleType() == BattleConfig.BattleType.PVP_Match ){
             CommonFunc.LoadNewLevel( "EnrollMatchPlayerListScene" );
        }
        else if( BattleProcess.getInstance().getBattleType() == BattleConfig.BattleType.PVE_WorldBoss ){
             WorldBossData.getInstance().SetIsNeedFlash( true );
             CommonFunc.LoadNewLevel( "WorldBossScene" );
             return;
        }


    }
}
