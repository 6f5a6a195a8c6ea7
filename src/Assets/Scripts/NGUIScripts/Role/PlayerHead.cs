/*
 * Shows a player profile popup filled from UserData and lets the player close it, switch account
 * or open identity management. Start registers the popup with the back-key and layer managers, and
 * OnDestroy undoes both. Closing through CloseButtonClick or the back key destroys the object, so
 * those registrations stay paired. Buttons are hidden depending on the third-party login type, and
 * identity management opens either the platform's own account screen or the local panel.
 */
using UnityEngine;

//角色弹层.
public class PlayerHead : BackDeal
{
	/// <summary>
	/// 玩家头像
	/// </summary>
	public UITexture m_playerHeadIcon;
	/// <summary>
	/// 玩家性别
	/// </summary>
	public UISprite m_playerSex;
	/// <summary>
	/// 玩家名字
	/// </summary>
	public UILabel m_playerName;
	/// <summary>
	/// 玩家等级
	/// </summary>
	public UILabel m_playerLevel;
	/// <summary>
	/// 玩家经验
	/// </summary>
	public UILabel m_playerExp;
	/// <summary>
	/// 玩家等级slider值
	/// </summary>
	public UISlider m_playerExpSlider;
	/// <summary>
	/// 玩家金钱
	/// </summary>
	public UILabel m_playerMoney;
	/// <summary>
	/// 玩家钻石
	/// </summary>
	public UILabel m_playerDiamond;
	/// <summary>
	/// 玩家贡献值
	/// </summary>
	public UILabel m_playerHonor;
	/// <summary>
	/// 玩家卡牌
	/// </summary>
	public UILabel m_playerCard;

	//界面文本
	public UILabel m_title;
	public UILabel m_idManagerButtonText;
	public UILabel m_changeIDButtonText;

	/// <summary>
	/// 身份管理面板
	/// </summary>
	public GameObject m_idManagePanel;

	/// <summary>
	/// 玩家信息面板
	/// </summary>
	public GameObject m_playerInfoPanel;

	/// <summary>
	/// 切换ID按钮
	/// </summary>
	public UIButton m_changeIDBtn;

	/// <summary>
	/// 身份管理按钮
	/// </summary>
	public UIButton m_idManagerBtn;

	void Start()
	{
		// Registering here routes the back key to DealBackKey. OnDestroy removes the registration.
		BackDealManager.getInstance().Add(this);
		InitUIText();
		LayerManager.getInstance().addOnSpeicalCommonLayer(gameObject,true);
		InitPlayerInfo();
		// The popup always opens on the info panel with the identity panel hidden.
		ShowPlayerInfo();
		//如果是360登录,应该屏蔽掉 身份管理和切换ID按钮.
		if (JNIHelper.getInstance ().GetThirdPartType () == (int)ThirdPartInfo.QH360Plant) {

			// For this login type both the account switch button and the identity management
			// button are hidden.
			m_changeIDBtn.gameObject.SetActive(false);
			m_idManagerBtn.gameObject.SetActive(false);
		}else if(JNIHelper.getInstance ().GetThirdPartType () == (int) ThirdPartInfo.UCPlant ||
		         JNIHelper.getInstance ().GetThirdPartType () == (int) ThirdPartInfo.HuaweiPlant||
		         JNIHelper.getInstance ().GetThirdPartType () == (int) ThirdPartInfo.MeizuPlant||
		         JNIHelper.getInstance ().GetThirdPartType () == (int) ThirdPartInfo.OPPOPlant ||
		         JNIHelper.getInstance ().GetThirdPartType () == (int) ThirdPartInfo.VIVOPlant ||
		         JNIHelper.getInstance ().GetThirdPartType () == (int) ThirdPartInfo.MIPlant)
		{
		       // For this group of login types only the identity management button is hidden, and
		       // switching ID stays available.
		       m_idManagerBtn.gameObject.SetActive(false);
		}
	}

	void OnDestroy()
	{
		BackDealManager.getInstance().Del(this);
		LayerManager.removeOnSpeicalCommonLayer(gameObject);
	}

	public override void DealBackKey()
	{
		CloseButtonClick();
	}

	//初始化玩家信息
	void InitPlayerInfo()
	{
		ResourceLoader.GetInstance().GetPlayerPortraitById(UserData.GetInstance().GetPlayerInfo().headIcon, m_playerHeadIcon);
		// A gender of 1 selects the first sex sprite. Every other value selects the second.
		if(UserData.GetInstance().GetPlayerInfo().gender == 1)
		{
			m_playerSex.spriteName = "Common_Sex_01";
		}else
		{
			m_playerSex.spriteName = "Common_Sex_02";
		}

		m_playerLevel.text = "LV." + UserData.GetInstance().GetPlayerInfo().level.ToString();
		m_playerName.text = UserData.GetInstance().GetPlayerInfo().nickname.ToString();
		// Level 99 is treated as the cap: the label shows a maximum-level message and the slider
		// is full. Below the cap the slider shows effortExp divided by expGap; for example, 30 of
		// 120 gives 0.25.
		if(UserData.GetInstance().GetPlayerInfo().level != 99)
		{
			m_playerExp.text = UserData.GetInstance().GetPlayerInfo().effortExp.ToString() + " / " + UserData.GetInstance().GetPlayerInfo().expGap.ToString();
			m_playerExpSlider.sliderValue = (float)UserData.GetInstance().GetPlayerInfo().effortExp / (float)UserData.GetInstance().GetPlayerInfo().expGap;
		}else
		{
			m_playerExp.text = "玩家等级已达最高级";
			m_playerExpSlider.sliderValue = 1;
		}
		m_playerMoney.text = UserData.GetInstance().GetPlayerInfo().billingMoney.ToString();
		m_playerDiamond.text = UserData.GetInstance().GetPlayerInfo().diamond.ToString();
		m_playerHonor.text = UserData.GetInstance().GetPlayerInfo().honorPoint.ToString();
		m_playerCard.text = UserData.GetInstance().GetPlayerInfo().petCard.ToString();
	}	

	///切换ID按钮
	void ChangeIDButton()
	{
		DialogBtnDefine cancelBtn = new DialogBtnDefine ();
		cancelBtn.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);
		cancelBtn.ClickBtnListener = this.gameObject;
		cancelBtn.ClickFuncName = null;
		cancelBtn.closeDialog = true;

		DialogBtnDefine okBtn = new DialogBtnDefine ();
		okBtn.BtnText = StringInfo.getString(StringInfo.STR_OK);
		okBtn.ClickBtnListener = this.gameObject;
		// The OK button refers to ChangeId by its string name, so renaming that method requires
		// changing this string.
		okBtn.ClickFuncName = "ChangeId";
		okBtn.closeDialog = true;

		DialogManager.showTwoBtnTextCommonDialog(StringInfo.getString(StringInfo.STR_PLAYERINFO_CHANGE_ID_TIP) , okBtn , cancelBtn);						
	}

	/// <summary>
	/// Logs out of the platform, discards the account data and clears every timed task before
	/// loading the login scene.
	/// </summary>
	void ChangeId()
	{
		//这个方法退出之后,在登陆页面应该重新执行第三方的登陆操作.
		JNIHelper.getInstance().platformLogout();
		UserAccountData.Destroy();
		TimeTaskManager.getInstance().clearAllTask();
		CommonFunc.LoadNewLevel("LoginScene");
	}	
	
	//身份管理
	void ShowIdManager()
	{
		// A third-party login opens the platform's account manager. Other logins swap to the local
		// identity panel.
		if(JNIHelper.getInstance().isThirdPartLogin())
		{
			JNIHelper.getInstance().platformAccountManager();
		}else
		{
			m_playerInfoPanel.gameObject.SetActive(false);
			m_idManagePanel.gameObject.SetActive(true);
		}
	}
	
	void ShowPlayerInfo()
	{
		m_idManagePanel.gameObject.SetActive(false);
		m_playerInfoPanel.gameObject.SetActive(true);
	}
	
	void CloseButtonClick()
	{
		// Destroying the object triggers OnDestroy, which unregisters it from the back-key and
		// layer managers.
		Object.Destroy(this.gameObject);
	}

	/// <summary>
	/// 初始化界面文本.
	/// </summary>
	void InitUIText()
	{
		m_title.text = StringInfo.getString(StringInfo.STR_PLAYERINFO_TITLE);
		m_idManagerButtonText.text = StringInfo.getString(StringInfo.STR_PLAYERINFO_ID_MANAGET_BUTTON);
		m_changeIDButtonText.text = StringInfo.getString(StringInfo.STR_PLAYERINFO_CHANGE_ID_BUTTON);
	}

}
