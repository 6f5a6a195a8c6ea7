/*
 * Runs the world boss screen. Start either requests fresh boss details from the server or builds
 * the screen at once from the data cached in WorldBossData. InitUI fills the boss info, challenge
 * button, model, damage and rank list. Update then counts the cached cooldown down once per second
 * and calls ShowPlayerTimes, which moves m_worldBossLayerShowData.m_bossState between 1, 2 and 3
 * and renders the matching countdown. The challenge, battle cry and detail requests all go through
 * sendRequest(21, ...), and onNetworkResponse tells their replies apart by head code.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWorldBossLayer : BackDeal {

  public UIBattleCry m_uiBattleCry;

  public UIBossDetailInfo m_uiBossDetailInfo;

  public ManagePlantModel m_bossModel;

  public UILabel m_waitTime;

  public UILabel m_battlePlayers;

  public WallAndCloseAndTitle m_WallAndCloseAndTitle;

  public UIGrid m_parent;

  public UILabel m_myDamage;

  public UILabel m_percent;

  public UIButton m_battle;

  /// <summary>
  /// Collects frame time. Update acts each time this passes one second and keeps the fractional
  /// remainder for the next round.
  /// </summary>
  private float m_udpateWaitTime;

  /// <summary>
  /// True while a GetWorldBossReq is outstanding. ShowPlayerTimes does nothing during that time,
  /// and the 227012 response clears the flag.
  /// </summary>
  private bool m_sendGetWorldBossDetailInfo;

  private void Start() {
    // Registers the layer so the back key reaches DealBackKey.
    BackDealManager.getInstance().Add(this);

    SoundPlayer.getInstance().playBgMusicById(1014);

    LayerManager.getInstance().addLayer(gameObject);

    //检测boss是否死亡
    DailyBossInfo.getInstance().GetWorldBossID();

    // The flag is cleared before the request, so it triggers only one refresh.
    if (WorldBossData.getInstance().GetIsNeedFlash()) {
      WorldBossData.getInstance().SetIsNeedFlash(false);

      SendGetWorldBossDetailInfo();
    } else {
      InitUI();
    }

    // OnExitClicked removes this subscription before it leaves the scene.
    UserData.GetInstance().AddNotify(new

    DataChangeNotify(RefreshUserBanlanceInfo));
  }

  //返回键
  public override void DealBackKey() {
    OnExitClicked(null);
  }

  private void OnDestroy() {

    LayerManager.removeLayer(gameObject);

    BackDealManager.getInstance().Del(this);
  }

  /// <summary>
  /// -1 means no model layer depth has been allocated yet. InitUI runs again after every detail
  /// response, so the depth is allocated once and then reused.
  /// </summary>
  private int m_bossModelDepth = -1;

  //初始化UI
  private void InitUI() {
    WorldBossDetailInfo worldBossDetailInfo = WorldBossData.getInstance().
    GetBossDetailInfo();

    // The battle cry display is shown only when angerStatus is 1.
    m_uiBattleCry.ShowBattleCry(worldBossDetailInfo.angerStatus == 1);

    cap_plant capPlant = PersistenceGameData.GetInstance().
    GetPlantById(worldBossDetailInfo.basicBossInfo.bossId);

    // The icon stays 0 when the boss id has no entry in the plant table.
    var bossIconId = 0;
    if (capPlant != null) {
      bossIconId = capPlant.plant_icon;
    }

    m_uiBossDetailInfo.SetInfo(worldBossDetailInfo.basicBossInfo.bossName,

    worldBossDetailInfo.bossStatus, bossIconId);

    // cd_time is in milliseconds, since Update subtracts whole seconds times 1000. A positive
    // value means the player is still on cooldown.
    if (worldBossDetailInfo.cd_time > 0) {
      ChangeBattleBtnToWait();

      string time = "距离下次挑战还有 " + CommonFunc.GetHHMMSS(worldBossDetailInfo.cd_time);

      if (m_waitTime.text != time) {
        m_waitTime.text = time;
      }
    } else {
      ChangeWaitBtnToBattle();

      m_waitTime.text = string.Empty;
    }

    m_bossModel.initPlantModel(worldBossDetailInfo.basicBossInfo.bossId);

    if (m_bossModelDepth == -1) {
      m_bossModelDepth = LayerManager.getInstance().addLayerWithoutMaskLowerLayer();
    }

    m_bossModel.setModelCamera(true, m_bossModelDepth);

    ShowPlayerTimes();

    m_WallAndCloseAndTitle.SetTitle("世界BOSS");

    CreateWorldBossRankList();

    // Turns the damage fraction into a two-decimal percentage, so 0.1234 becomes "12.34%".
    m_percent.text = string.Format("{0:F2}", worldBossDetailInfo.damageRate *
    100) + "%";

    m_myDamage.text = string.Empty + worldBossDetailInfo.selfDamage;

    UserTaskData.GetInstance().checkCompleteToast();
  }

  private void ShowPlayerTimes() {
    // Skips the countdown while fresh details are being fetched.
    if (!m_sendGetWorldBossDetailInfo) {
      WorldBossDetailInfo worldBossDetailInfo = WorldBossData.getInstance().
      GetBossDetailInfo();

      if (DailyBossInfo.getInstance().m_worldBossLayerShowData.m_bossState == 1) {
        // Server time is in seconds and appearTime is in milliseconds, hence the factor of 1000.
        // Before appearance the state becomes 2 and the single recursive call renders the state-2
        // countdown, which cannot switch back because the time is still positive there.
        if (SynchroTimer.getInstance().getCurrectServerTime() * 1000 <
           worldBossDetailInfo.basicBossInfo.appearTime) {
          DailyBossInfo.getInstance().m_worldBossLayerShowData.SetState(2);

          ShowPlayerTimes();
        } else {
          // Milliseconds left before the boss leaves: appearTime + stayTime − now. For example,
          // 1,000,000 + 600,000 − 1,500,000 gives 100,000 ms.
          long l = worldBossDetailInfo.basicBossInfo.appearTime + worldBossDetailInfo.
          basicBossInfo.stayTime - SynchroTimer.getInstance().getCurrectServerTime() *
          1000;

          if (l > 0) {
            string remainTime = "当前参战人数：[ffd300]" + worldBossDetailInfo.challenge_num +
            "[-]    距离Boss逃走时间还有[00ff00]" + CommonFunc.GetHHMMSS(l);

            if (m_battlePlayers.text != remainTime) {
              m_battlePlayers.text = remainTime;
            }
          } else {
            // Once the stay is over, the last boss of the list moves the state to 3 and any other
            // advances to the next boss id. In both cases the details are requested again.
            if (DailyBossInfo.getInstance().IsLastBossId(

            DailyBossInfo.getInstance().GetWorldBossID())) {
              DailyBossInfo.getInstance().m_worldBossLayerShowData.SetState(3);
            } else {
              DailyBossInfo.getInstance().GetNextBossId();
            }

            Waiting.ShowWaiting();

            SendGetWorldBossDetailInfo();
          }
        }
      } else if (DailyBossInfo.getInstance().m_worldBossLayerShowData.m_bossState ==
      3) {
        // In state 3 a countdown is shown while appearTime is still ahead. After that, the label
        // reports the day's boss as dead.
        long l = worldBossDetailInfo.basicBossInfo.appearTime - SynchroTimer.getInstance().
        getCurrectServerTime() * 1000;

        if (l > 0) {
          string remainTime = "当前参战人数：[ffd300]" + worldBossDetailInfo.challenge_num +
          "[-]    距离Boss出现还剩" + CommonFunc.GetHHMMSS(l);

          if (m_battlePlayers.text != remainTime) {
            m_battlePlayers.text = remainTime;
          }
        } else {
          string remainTime = "当前参战人数：[ffd300]" + worldBossDetailInfo.challenge_num +
          "[-]    今日BOSS已死。";

          if (m_battlePlayers.text != remainTime) {
            m_battlePlayers.text = remainTime;
          }
        }
      } else if (DailyBossInfo.getInstance().m_worldBossLayerShowData.m_bossState ==
      2) {
        long l = worldBossDetailInfo.basicBossInfo.appearTime - SynchroTimer.getInstance().
        getCurrectServerTime() * 1000;

        if (l > 0) {
          string remainTime = "当前参战人数：[ffd300]" + worldBossDetailInfo.challenge_num +
          "[-]    距离Boss出现还剩" + CommonFunc.GetHHMMSS(l);

          if (m_battlePlayers.text != remainTime) {
            m_battlePlayers.text = remainTime;
          }
        } else {
          // When the appear time is reached the state returns to 1, and the next tick shows the
          // time until the boss leaves.
          DailyBossInfo.getInstance().m_worldBossLayerShowData.SetState(1);
        }
      }
    }
  }

  //把挑战按钮设置成CD时间按钮
  private void ChangeBattleBtnToWait() {
    // The button's "Background" and "Label" children are looked up on every call, and Update calls
    // this once per second during cooldown.
    UISprite background = m_battle.transform.FindChild("Background").gameObject.
    GetComponent<UISprite>();

    background.spriteName = "Boss_CD_1";

    UILabel label = m_battle.transform.FindChild("Label").gameObject.GetComponent<UILabel>();

    label.text = "立即挑战";
  }

  //把CD时间按钮设置成挑战按钮
  private void ChangeWaitBtnToBattle() {
    UISprite background = m_battle.transform.FindChild("Background").gameObject.
    GetComponent<UISprite>();

    background.spriteName = "Boss_Fight_1";

    UILabel label = m_battle.transform.FindChild("Label").gameObject.GetComponent<UILabel>();

    label.text = "挑战BOSS";
  }

  //每秒更新等待时间
  private void Update() {
    m_udpateWaitTime += Time.deltaTime;

    if (m_udpateWaitTime > 1) {
      WorldBossDetailInfo worldBossDetailInfo = WorldBossData.getInstance().
      GetBossDetailInfo();

      if (worldBossDetailInfo != null) {
        // The (int) cast applies before the multiplication, so 1.3 s subtracts 1000 ms and the
        // remaining 0.3 s is carried over below.
        worldBossDetailInfo.cd_time -= (int)m_udpateWaitTime * 1000;

        // Writes the decremented cooldown back so the cached value keeps counting down.
        WorldBossData.getInstance().SetBossDetailInfo(worldBossDetailInfo);

        if (worldBossDetailInfo.cd_time > 0) {
          ChangeBattleBtnToWait();

          string time = "距离下次挑战还有 " + CommonFunc.GetHHMMSS(worldBossDetailInfo.
          cd_time);

          if (m_waitTime.text != time) {
            m_waitTime.text = time;
          }
        } else {
          ChangeWaitBtnToBattle();

          m_waitTime.text = string.Empty;
        }

        ShowPlayerTimes();
      }

      // Removes only the whole seconds, keeping the fraction for the next tick.
      m_udpateWaitTime -= (int)m_udpateWaitTime;
    }
  }

  private void OnExitClicked(GameObject item) {
    UserData.GetInstance().RemoveNotify(new DataChangeNotify(RefreshUserBanlanceInfo));

    CommonFunc.LoadNewLevel("MainMenuScene");
  }

  private void OnTeam(GameObject item) {
    CommonFunc.CreateGameObjectByPath("Prefab/Common/TeamLayer/Team", null,

    new Vector3(0, 0, -2));
  }


  //战斗
  private void OnBattle(GameObject item) {
    // States 2 and 3 block a challenge with a toast, and no request is sent.
    if (DailyBossInfo.getInstance().m_worldBossLayerShowData.m_bossState == 2)

    {
      Toast.showToast("BOSS正在休息，不可挑战。每天10:00,13:00,19:00,22:30开启，请到时参加",

      ToastConfig.ToastShowLength.shortLen);

      return;
    } else if (DailyBossInfo.getInstance().m_worldBossLayerShowData.m_bossState
    == 3) {
      Toast.showToast("今日BOSS已经挑战完，请明日再来.",

      ToastConfig.ToastShowLength.shortLen);

      return;
    }

    WorldBossDetailInfo worldBossDetailInfo = WorldBossData.getInstance().
    GetBossDetailInfo();

    // During cooldown the player is asked to spend the diamonds of buy event 5. Confirming calls
    // RealBattle by name on this gameObject.
    if (worldBossDetailInfo.cd_time > 0) {
      DialogBtnDefine sureBtnDefine = new DialogBtnDefine();

      sureBtnDefine.BtnText = "确定";

      sureBtnDefine.ClickBtnListener = gameObject;

      sureBtnDefine.ClickFuncName = "RealBattle";

      sureBtnDefine.closeDialog = true;

      DialogBtnDefine cancleBtnDefine = new DialogBtnDefine();

      cancleBtnDefine.BtnText = "取消";

      cancleBtnDefine.closeDialog = true;

      const_buy_event buyEvent = PersistenceGameData.GetInstance().getBuyEventById(

      5);

      DialogManager.showTwoBtnTextCommonDialog("您确定用" + buyEvent.diamond_cost +
      "钻石消除CD时间吗?",

      sureBtnDefine, cancleBtnDefine);
    } else {
      SendWorldBossPkReq();
    }
  }

  private void RealBattle() {
    const_buy_event buyEvent = PersistenceGameData.GetInstance().getBuyEventById(

    5);

    // If the player lacks the diamonds, a recharge dialog opens and no request is sent.
    if (!CommonFunc.CheckDiamondBalance(buyEvent.diamond_cost)) {
      CommonFunc.RechargeDialog(gameObject);

      return;
    }

    // Deducts the cost from the local diamond figure before the request. The 227013 response later
    // applies the balance the server returns.
    BalanceInfo balanceInfo = new BalanceInfo();

    balanceInfo.balanceType = 2;

    balanceInfo.balance = UserData.GetInstance().GetPlayerInfo().diamond;

    balanceInfo.balance -= (uint)buyEvent.diamond_cost;

    UserData.GetInstance().ChangeUserBalance(balanceInfo);

    SendWorldBossPkReq();
  }

  private void SendWorldBossPkReq() {
    PkWorldBossReq req = new PkWorldBossReq();

    req.bossId = DailyBossInfo.getInstance().GetWorldBossID();

    Debug.Log(req.bossId);

    req.id = UserData.GetInstance().GetPlayerInfoId();

    req.token = UserData.GetInstance().GetPlayerInfoToken();

    // The responses to this request are handled by the 227013 branch of onNetworkResponse.
    NetWorkManager.getInstance().sendRequest(21,

    req, onNetworkResponse);

    Waiting.ShowWaiting();
  }

  //提升BOSS脾气
  private void BattleCry(GameObject item) {
    if (DailyBossInfo.getInstance().m_worldBossLayerShowData.m_bossState == 2)

    {
      Toast.showToast("请耐心等待BOSS出现",

      ToastConfig.ToastShowLength.shortLen);

      return;
    } else if (DailyBossInfo.getInstance().m_worldBossLayerShowData.m_bossState
    == 3) {
      Toast.showToast("今日BOSS已经挑战完，请明日再来.",

      ToastConfig.ToastShowLength.shortLen);

      return;
    }

    // Confirming calls SendBattleCryReq; the price shown comes from buy event 1.
    DialogBtnDefine sureBtnDefine = new DialogBtnDefine();

    sureBtnDefine.BtnText = "确定";

    sureBtnDefine.ClickBtnListener = gameObject;

    sureBtnDefine.ClickFuncName = "SendBattleCryReq";

    sureBtnDefine.closeDialog = true;

    DialogBtnDefine cancleBtnDefine = new DialogBtnDefine();

    cancleBtnDefine.BtnText = "取消";

    cancleBtnDefine.closeDialog = true;

    const_buy_event buyEvent = PersistenceGameData.GetInstance().getBuyEventById(

    1);

    DialogManager.showTwoBtnTextCommonDialog("您确定用" + buyEvent.diamond_cost +

    "钻石使用" + BattleCryConfig.BattleCryName + "吗?", sureBtnDefine, cancleBtnDefine);
  }

  private void SendBattleCryReq() {
    BattleCryReq req = new BattleCryReq();

    req.bossId = DailyBossInfo.getInstance().GetWorldBossID();

    Debug.Log(req.bossId);

    req.id = UserData.GetInstance().GetPlayerInfoId();

    req.token = UserData.GetInstance().GetPlayerInfoToken();

    NetWorkManager.getInstance().sendRequest(21,

    req, onNetworkResponse);

    Waiting.ShowWaiting();
  }

  private void SendGetWorldBossDetailInfo() {
    GetWorldBossReq req = new GetWorldBossReq();

    req.id = UserData.GetInstance().GetPlayerInfoId();

    req.token = UserData.GetInstance().GetPlayerInfoToken();

    req.bossId = DailyBossInfo.getInstance().GetWorldBossID();

    // Set before sending, so ShowPlayerTimes pauses until the 227012 response arrives.
    m_sendGetWorldBossDetailInfo = true;

    NetWorkManager.getInstance().sendRequest(21,

    req, onNetworkResponse);

    Waiting.ShowWaiting();
  }

  private void RefreshUserBanlanceInfo() {
  }

  //接口回调
  private void onNetworkResponse(TaltaNex.Network.JR_NetContants.MessageError

  errorType, TaltaNex.Network.JR_Message msg) {
    // Any error type other than RESPONSE only hides the waiting indicator.
    if (errorType == TaltaNex.Network.JR_NetContants.MessageError.RESPONSE) {
      switch (msg.head.code) {
        // Battle cry reply: on success the effect is shown and the returned balance is applied.
        case 227015:
          Waiting.HideWaiting();

          BattleCryResp battleCryResp = (BattleCryResp)msg.message;

          if (battleCryResp.errorCode == (int)ErrorCode.ERROR_CODE_SUCCESS) {
            m_uiBattleCry.ShowBattleCry(true);

            UserData.GetInstance().ChangeUserBalance(battleCryResp.balanceInfo);
          } else {
            Toast.showToast(battleCryResp.errorMessage, ToastConfig.ToastShowLength.
            minddleLen);
          }

          break;

        case 227012:
          Waiting.HideWaiting();

          GetWorldBossResp getWorldBossResp = (GetWorldBossResp)msg.message;

          if (getWorldBossResp.errorCode == (int)ErrorCode.ERROR_CODE_SUCCESS) {
            // A boss with status 5 that is not the last one makes the screen move to the next boss
            // id and ask again. This can chain until a boss without status 5, or the last boss, is
            // reached.
            if (getWorldBossResp.bossDetailInfo.bossStatus == 5 && !DailyBossInfo.
            getInstance().IsLastBossId(DailyBossInfo.getInstance().GetWorldBossID())) {
              DailyBossInfo.getInstance().GetNextBossId();

              Waiting.ShowWaiting();

              SendGetWorldBossDetailInfo();
            } else {
              WorldBossData.getInstance().SetBossDetailInfoAndRankList(getWorldBossResp.
              bossDetailInfo, getWorldBossResp.rankList);

              InitUI();
            }
          } else {
            Toast.showToast(getWorldBossResp.errorMessage, ToastConfig.ToastShowLength.
            minddleLen);
          }

          // Cleared whether or not the request succeeded, so the countdown resumes.
          m_sendGetWorldBossDetailInfo = false;

          break;

        case 227013:
          Waiting.HideWaiting();

          PkWorldBossResp pkWorldBossResp = (PkWorldBossResp)msg.message;

          if (pkWorldBossResp.errorCode == (int)ErrorCode.ERROR_CODE_SUCCESS) {
            // The skip-battle option stays visible only when vipEnable is 1.
            if (UserData.GetInstance().GetPlayerInfo().vipEnable != 1) {
              BattleProcess.getInstance().setHideSkipBattle(true);
            } else {
              BattleProcess.getInstance().setHideSkipBattle(false);
            }

            BattleProcess.getInstance().setBattleType(BattleConfig.BattleType.PVE_WorldBoss);

            // Wraps the world boss pkInfo in a PKNPCResp with the other lists null, so
            // PVEBattleInfo can be filled through its NPC path.
            PKNPCResp pKNPCResp = new PKNPCResp();

            pKNPCResp.pkInfo = pkWorldBossResp.pkInfo;

            pKNPCResp.livePlantLeveInfoList = null;

            pKNPCResp.pkLotteryPrizeInfoList = null;

            pKNPCResp.playerPlantExpDeltaList = null;

            pKNPCResp.propertyArrayPlantDetailInfoList = null;

            // A win by this player moves the boss id on to the next boss.
            if (pKNPCResp.pkInfo.winPlayerInfoId == UserData.GetInstance().GetPlayerInfoId())

            {
              DailyBossInfo.getInstance().GetNextBossId();
            }

            UserData.GetInstance().ChangeUserBalance(pkWorldBossResp.balanceInfo);

            PVEBattleInfo.getInstance().initWithPKNPCResp(pKNPCResp);

            BattleProcess.getInstance().setPKInfo(pkWorldBossResp.pkInfo, pkWorldBossResp.
            pkAdvanceNumInfoList, new List<PkAdvanceNumInfo>());

            CommonFunc.LoadNewLevel("BattleScene");
          } else {
            Toast.showToast(pkWorldBossResp.errorMessage, ToastConfig.ToastShowLength.
            minddleLen);
          }

          break;
      }
    } else {
      Waiting.HideWaiting();
    }
  }

  //显示排名
  private void CreateWorldBossRankList() {
    List<WorldBossChallengeRank> rankList = WorldBossData.getInstance().GetRankList();

    WorldBossDetailInfo worldBossDetailInfo = WorldBossData.getInstance().GetBossDetailInfo();

    // Old rows are destroyed before rebuilding, so repeated InitUI calls do not stack entries.
    CommonFunc.DestroyAllChild(m_parent.transform);

    for (int i = 0; i < rankList.Count; i++) {
      GameObject rank = CommonFunc.CreateGameObjectByPath("Prefab/WorldBoss/WorldBossRank",

      m_parent.transform, new Vector3(0, 0, -2));

      WorldBossRankItem rankItem = rank.GetComponent<WorldBossRankItem>();

      // Each row is given the boss's totalHp along with its damage.
      rankItem.SetInfo(rankList[i].rank, rankList[i].playerNickname, rankList[i].
      damage, worldBossDetailInfo.totalHp);
    }

    // Lays the newly created rows out in the grid.
    m_parent.Reposition();
  }

  //显示奖励说明
  private void OnAward(GameObject item) {
    // Opens the instruction layer and fills it with the world boss award title and text.
    var go = CommonFunc.CreateGameObjectByPath("Prefab/Common/AwardInstruction/UIInstructionLayer",

    null, new Vector3(0, 0, -2));

    var info = go.GetComponent<UIInstructionLayer>();

    const_award_info awardInfo = PersistenceGameData.GetInstance().getAwardInfo(

    AwardInfoConfig.WORLD_BOSS_AWARD);

    info.SetInfo(awardInfo.award_title, awardInfo.award_content);
  }
}
