/*
 * Drives the main menu screen: it fills the player header, stamina bar and badge icons on the menu
 * buttons from shared data singletons, and opens prefabs or loads scenes when buttons are pressed.
 * Start hides the system panel and calls showPlayerBaseInfo. That method refreshes every indicator
 * once and then subscribes the same refresh methods to change notifications, so later data changes
 * redraw the badges. OnDestroy removes those subscriptions, the layer registration and the
 * floating icon. Third-party type 17 switches the system panel to its taller layout, which shows
 * two extra buttons.
 */
using UnityEngine;
using TaltaNex.Network;
using System.Collections.Generic;

/// <summary>
/// Each UI_ and m_ field is an inspector reference that the refresh and click methods use without
/// null checks, so all of them must be assigned on the prefab.
/// </summary>
public class MainMenu : MonoBehaviour {
	public PlayerBaseInfo UI_PlayerBaseInfo;
	public PhysicsBar UI_PhysicsBar;
	
	public MailButton UI_MailBtn;
	public RequestButton UI_AnnouncementBtn;
	public RequestButton UI_SystemSetting;
	public RequestButton UI_RequestBtn;
	public RequestButton UI_SkillRequestBtn;
	public RequestButton UI_ActivityBtn;
	
	public RequestButton UI_FriendBtn;
	public RequestButton UI_WarehouseBtn;

 	public SoundButton UI_SoundBtn;

    public GameObject m_chargeButton;
    public GameObject m_noviceAwardButton;


	public UIPanel m_systemPanel;
	public UISprite m_systemBg;
	public UISprite m_systemFrame;
	public GameObject m_fangchenmiButton;
	public GameObject m_shimingzhuceButton;
	/// <summary>
	/// The system panel has two sizes that differ only in height: 200 against 165 for the
	/// background and 205 against 170 for the frame. The frame stays 5 units larger than the
	/// background in both x and y.
	/// </summary>
	private Vector3 qihooSystemBgSize = new Vector3(330,200,1);
	private Vector3 qihooSystemFrameSize = new Vector3(335,205,1);
	private Vector3 normalSystemBgSize = new Vector3(330,165,1);
	private Vector3 normalSystemFrameSize = new Vector3(335,170,1);

	/// <summary>
	/// Sends an empty parameter dictionary to show the floating icon, which OnDestroy hides again
	/// with an empty dictionary.
	/// </summary>
	void Start () {
		Dictionary<string,string> param = new Dictionary<string,string> ();
		JNIHelper.getInstance().showFloatIcon(param);
		showPlayerBaseInfo();
		m_systemPanel.gameObject.SetActive(false);
		// The layout choice is made only here, once per menu instance.
		if(JNIHelper.getInstance().GetThirdPartType() == 17)
		{
			showQihooContent();
		}
		else 
		{
			hideQihooContent();
		}
	}
	/// <summary>
	/// Every indicator is drawn once from current data before the notify callbacks are added, so
	/// the menu is correct even if no change event ever fires.
	/// </summary>
	public void showPlayerBaseInfo() {
		LayerManager.getInstance().addLayer(gameObject);
        refreshSoundBtnStatus();
		refreshPlayerInfo();
		refreshPhysicsBar();
		refreshRequestBtnStatus();
		refreshMailAndAnnouncementBtnStatus();
        refreshActivityBtnStatus();
        refreshChargeBtnStatus();

        // The warehouse badge takes the singleton's NewTemplete flag as is; later updates arrive
        // through the bool callback registered below.
        refreshWarehouseBtnStatus(WarehouseTempleteData.GetInstance().NewTemplete);

		//friend
		refreshFriendBtnStatus(FriendData.getInstance().goodsTradeIsNotNone() || FriendRequestTipNotifyManager.getInstance().NewFriendRequest);

        //show Novice Award Btn
        refreshNoviceAwardIcon(NoviceAwardData.getInstance().finishNoviceAward());

		// CreateGameLogic runs before the data singletons are touched, here and again in
		// OnDestroy.
		CommonFunc.CreateGameLogic();
		/// <summary>
		/// 添加邮件和公告得刷新程序
		/// </summary>
		MailData.GetInstance().AddNotify(refreshMailAndAnnouncementBtnStatus);
        AnnouncementData.getInstance().addShowNoticeFlagNotify(refreshMailAndAnnouncementBtnStatus);

		/// <summary>
		/// 添加玩家信息
		/// </summary>
		UserData.GetInstance().AddNotify(refreshPlayerInfo);
        UserData.GetInstance().AddNotify(refreshPhysicsBar);
        UserTaskData.GetInstance().refreshTaskFlagNotify += refreshRequestBtnStatus;

        UserData.GetInstance().AddNotify(refreshSkillStudyFlag);
        // Called directly so the skill badge is set right away rather than only on the next
        // UserData notification.
        refreshSkillStudyFlag();
        ActivityData.getInstance().addRefreshMainMenuFlagNotify(refreshActivityBtnStatus);
        FriendData.getInstance().addMainMenuShowFriendFlagNotify(refreshFriendBtnStatus);
        NoviceAwardData.getInstance().addNotify(refreshNoviceAwardIcon);

        DoubleDiamondData.getInstance().AddNotify(refreshChargeBtnStatus);

		//仓库刷新提示
		WarehouseTempleteData.GetInstance().addNotify(refreshWarehouseBtnStatus);
	}

	/// <summary>
	/// Undoes showPlayerBaseInfo handler by handler with the matching remove calls, so the
	/// singletons keep no callbacks into a destroyed menu.
	/// </summary>
	void OnDestroy() {
		Dictionary<string,string> param = new Dictionary<string,string> ();
		JNIHelper.getInstance().hideFloatIcon(param);

		LayerManager.removeLayer(gameObject);

		CommonFunc.CreateGameLogic();
		/// <summary>
		/// 邮件和公告
		/// </summary>
		MailData.GetInstance().RemoveNotify(refreshMailAndAnnouncementBtnStatus);
        AnnouncementData.getInstance().removeShowNoticeFlagNotify(refreshMailAndAnnouncementBtnStatus);

		/// <summary>
		/// 玩家信息
		/// </summary>
		UserData.GetInstance().RemoveNotify(refreshPlayerInfo);
        UserData.GetInstance().RemoveNotify(refreshPhysicsBar);
        UserData.GetInstance().RemoveNotify(refreshSkillStudyFlag);

        ActivityData.getInstance().removeRefreshMainMenuFlagNotify(refreshActivityBtnStatus);
        NoviceAwardData.getInstance().removeNotify(refreshNoviceAwardIcon);

        FriendData.getInstance().removeMainMenuShowFriendFlagNotify(refreshFriendBtnStatus);

        UserTaskData.GetInstance().refreshTaskFlagNotify -= refreshRequestBtnStatus;

        DoubleDiamondData.getInstance().RemoveNotify(refreshChargeBtnStatus);

		WarehouseTempleteData.GetInstance().removeNotify(refreshWarehouseBtnStatus);
	}                                                                                                  
	
	// 刷新声音图标
	public void refreshSoundBtnStatus ()
	{
		// The flag reports whether background music is enabled, so the button receives its
		// negation: music off gives showSoundStatus(true).
		bool muteFlag = SoundPlayer.getInstance().getBgMusicEnable();
		UI_SoundBtn.showSoundStatus(!muteFlag);
	}

    public void refreshSkillStudyFlag()
    {
        // Tipped skill ids are recorded before isNeedTip is asked, so the check already sees the
        // current state.
        StudySkillTipedInfo.getInstance().AddTipedSkillId();
        if (StudySkillTipedInfo.getInstance().isNeedTip())
        {
            UI_SkillRequestBtn.showNewRequest(true);
        }
        else
        {
            UI_SkillRequestBtn.showNewRequest(false);
        }
    }

	//刷新玩家的游戏信息
	public void refreshPlayerInfo() {
		UI_PlayerBaseInfo.setPlayerIcon(UserData.GetInstance().GetPlayerInfo().headIcon);
		UI_PlayerBaseInfo.setPlayerDiamod(UserData.GetInstance().GetPlayerInfo().diamond);
		UI_PlayerBaseInfo.setPlayerLevel(UserData.GetInstance().GetPlayerInfo().level);
		UI_PlayerBaseInfo.setPlayerName(UserData.GetInstance().GetPlayerInfo().nickname);
		// Only vipEnable equal to exactly 1 passes true. A value of 0, 2 or any other value shows
		// the VIP level in its disabled form.
		if(UserData.GetInstance().GetPlayerInfo().vipEnable !=1)
		{
			UI_PlayerBaseInfo.setPlayerVIPLevel(UserData.GetInstance().GetPlayerInfo().vipLevel,false);
		}
		else
		{
			UI_PlayerBaseInfo.setPlayerVIPLevel(UserData.GetInstance().GetPlayerInfo().vipLevel,true);
		}

	}

	/// <summary>
	/// refresh the task botton
	/// </summary>
	public void refreshRequestBtnStatus() {
		// The task badge mirrors CheckNeedFlag and is redrawn whenever UserTaskData raises
		// refreshTaskFlagNotify.
		if (UserTaskData.GetInstance().CheckNeedFlag()) {
			UI_RequestBtn.showNewRequest(true);
		} else {
			UI_RequestBtn.showNewRequest(false);
		}
	}
	
	//刷新活动
	public void refreshActivityBtnStatus() {
		UI_ActivityBtn.showNewRequest(ActivityData.getInstance().ShowMainMenuActivityFlag());
	}

	//refresh friend
	void refreshFriendBtnStatus(bool show) {
		UI_FriendBtn.showNewRequest(show);
	}

	void refreshWarehouseBtnStatus (bool show)
	{
		UI_WarehouseBtn.showNewRequest(show);
	}

	/// <summary>
	/// The settings button badge is the OR of the two badges. For example, 3 unread mails and no
	/// announcement update turn the mail badge on, the announcement badge off and the settings
	/// badge on.
	/// </summary>
	public void refreshMailAndAnnouncementBtnStatus() {
		int playerId = UserData.GetInstance().GetPlayerInfoId();
		bool hasFlag = false;
		
		// The unread count is read per player id from persisted data, so any nonzero count, not
		// only a new arrival, lights the badge.
		if (PersistenceUserData.GetInstance().GetUnreadMailCount(playerId) != 0) {
			UI_MailBtn.showNewMail(true);
			hasFlag = true;
		}
		else {
			UI_MailBtn.showNewMail(false);
		}
		
		if (AnnouncementData.getInstance().UpdateFlag) {
			UI_AnnouncementBtn.showNewRequest(true);
			hasFlag = true;
		} else {
			UI_AnnouncementBtn.showNewRequest(false);
		}
		UI_SystemSetting.showNewRequest(hasFlag);
	}

	public void refreshPhysicsBar() {
		// Current and maximum stamina are passed together; this runs on every UserData
		// notification.
		UI_PhysicsBar.setPhysics(UserData.GetInstance().GetPlayerInfo().physical, UserData.GetInstance().GetPlayerInfo().maxphysical);
	}

    private void refreshNoviceAwardIcon(bool ifShow)
    {
        if (ifShow == true)
        {
            m_noviceAwardButton.SetActive(true);
        }
        else
        {
            m_noviceAwardButton.SetActive(false);
        }
    }

    private void refreshChargeBtnStatus()
    {
        // The DoubleTip child is found by name on every refresh, so the charge button prefab must
        // keep a child with that exact name.
        if (DoubleDiamondData.getInstance().inDoubleDamond() == true)
        {
            m_chargeButton.transform.FindChild("DoubleTip").gameObject.SetActive(true);
        }
        else
        {
            m_chargeButton.transform.FindChild("DoubleTip").gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// The click handlers below take the pressed GameObject and ignore it. Overlay prefabs are
	/// created without a parent at z -2, while full scenes are swapped in with LoadNewLevel.
	/// </summary>
	private void onPlayerIconClicked(GameObject item) {
		CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/PlayerInfo/PlayerInfo", null, new Vector3(0,0,-2));
	}

    private void onVIPIconClicked(GameObject item)
    {
        CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/VIP/UIVIPLayer", null, new Vector3(0, 0, -2));
    }
	
	private void onPhysicsClicked(GameObject item) {
		CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/Complement/HealthComplement", null, new Vector3(0,0,-2));
	}
	
	private void onSoundClicked(GameObject item) {
		SoundPlayer.getInstance().switchSoundEnable();
		refreshSoundBtnStatus();
	}

    private void onRechargeClicked(GameObject item)
    {
		JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_CHARGE,UMengEventConfig.EVENT_LABEL);		
		// The charge scene logs an event first and is then created under this menu's parent at the
		// origin, unlike the other overlays.
		CommonFunc.CreateGameObjectByPath("Prefab/ChargeScene/ChargeScene",transform.parent, Vector3.zero);
    }
	
	private void onActiveClicked(GameObject item) {
        Toast.showToast("建设中",ToastConfig.ToastShowLength.minddleLen);
	}
	
	private void onNoticeClicked(GameObject item) {
		CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/Announcement/UIAnnouncementLayer", null, new Vector3(0,0,-2));
	}
	
	private void onRequestClicked(GameObject item) {
		CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/TaskLayer/QuestTask",transform.parent, Vector3.zero);
	}
	
	private void onMailClicked(GameObject item) {
		// The mail layer is placed at x 100 and z -1 instead of the z -2 used by the other
		// overlays.
		CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/MailLayer/MailLayer", null, new Vector3(100,0,-1));
	}
	
	private void onPictorialClicked(GameObject item) {
		// Loading a new level destroys this menu, which runs OnDestroy and its unsubscriptions.
		CommonFunc.LoadNewLevel("ManualScene");
	}
	
	private void onPackageClicked(GameObject item) {
		CommonFunc.LoadNewLevel("ShopAndWarehouseScene");
	}
	
	private void onPetClicked(GameObject item) {
		CommonFunc.LoadNewLevel("PlantScene");
	}
	
	//关闭布阵后回到主界面时布阵新手引导处于等待状态等待进入下一阶段
	private void TeamClose()
	{
		GuideManager.getInstance().AddStep(new Camera());
	}
	
	/// <summary>
	/// TeamClose is subscribed to the created Team's close notification, so the guide step is added
	/// when that layer closes, not when it opens.
	/// </summary>
	private void onArrayClicked(GameObject item) {
		GameObject teamObj = CommonFunc.CreateGameObjectByPath("Prefab/Common/TeamLayer/Team",null, new Vector3(0,0,-2));
		Team team = teamObj.GetComponent<Team>();
		team.m_teamCloseNotify += TeamClose;
	}
	
	private void onSkillClicked(GameObject item) {
		CommonFunc.LoadNewLevel("SkillStudyAndUpdateScene");
	}
	
	private void onAcceptPrize(GameObject item) {	
		CommonFunc.LoadNewLevel("ActivityScene");
	}
	
	private void ShowSystemPanel(GameObject item)
	{
		m_systemPanel.gameObject.SetActive(true);
	}
	
	private void OnHideSystemSettingPanel(GameObject item)
	{
		m_systemPanel.gameObject.SetActive(false);
	}

	private void onFriend(GameObject item)
	{
		CommonFunc.LoadNewLevel("FriendScene");
	}

    

    /// <summary>
    /// The NoviceAward component sits on a child of the created prefab. Setting firstLogin to false
    /// marks this opening as a manual one from the menu.
    /// </summary>
    private void onNoviceAward()
    {
        GameObject Team = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/NoviceAwardLayer/NoviceAwardLayer", null, new Vector3(0, 0, 0));
        NoviceAwardLayer noviceAwardLayer = Team.transform.FindChild("NoviceAward").GetComponent<NoviceAwardLayer>();
        noviceAwardLayer.firstLogin = false;
    }
    
	/// <summary>
	/// The health notice is shown before the anti-addiction query is sent. The query uses the
	/// stored third-party user id and token.
	/// </summary>
	private void onDoAntiAddictionQuery()
	{
		//显示游戏健康声明
		GameObject gameInstruction = CommonFunc.CreateGameObjectByPath("Prefab/Common/AwardInstruction/UIInstructionLayer", null, new Vector3(0, 0, -2));
		UIInstructionLayer uIInstructionLayer = gameInstruction.GetComponent<UIInstructionLayer>();
		uIInstructionLayer.SetInfo("健康游戏忠告","抵制不良游戏，拒绝盗版游戏。\n\n注意自我保护，谨防上当受骗。\n\n适度游戏益脑，沉迷游戏伤身。\n\n合理安排时间，享受健康生活。");
		// The content label is scaled to 24, centred and moved to z -100 after SetInfo has filled
		// its text.
		uIInstructionLayer.m_content.gameObject.transform.localScale = new Vector3(24,24,1);
		uIInstructionLayer.m_content.pivot = UIWidget.Pivot.Center;
		uIInstructionLayer.m_content.gameObject.transform.localPosition = new Vector3(0,0,-100);
		
		JNIHelper.getInstance().DoAntiAddictionQuery(UserAccountData.GetInstance().GetThirdPartUserId(),UserAccountData.GetInstance().GetThirdPartUserToken());
	}
	
	private void onRealNameRegister()
	{
		// Only the third-party user id is sent here, with no token.
		JNIHelper.getInstance().RealNameRegister(UserAccountData.GetInstance().GetThirdPartUserId());
	}
	
	
	/// <summary>
	/// showQihooContent and hideQihooContent set the same four objects to opposite states, so
	/// whichever one Start calls fully decides the panel layout.
	/// </summary>
	private void showQihooContent()
	{
		m_systemBg.transform.localScale = qihooSystemBgSize;
		m_systemFrame.transform.localScale = qihooSystemFrameSize;
		m_fangchenmiButton.SetActive(true);
		m_shimingzhuceButton.SetActive(true);
	}
	
	private void hideQihooContent()
	{
		m_systemBg.transform.localScale = normalSystemBgSize;
		m_systemFrame.transform.localScale = normalSystemFrameSize;
		m_fangchenmiButton.SetActive(false);
		m_shimingzhuceButton.SetActive(false);
	}
}
