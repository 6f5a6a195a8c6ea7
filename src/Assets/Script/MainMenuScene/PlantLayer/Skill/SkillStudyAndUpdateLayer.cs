/*
 * Drives the skill study and upgrade screen, which has four family tabs, a sorted grid of skill
 * items and a detail panel for the selected skill. ChangeFamily rebuilds the grid for a tab and
 * selects the first item. The grid's MenuGroup selection index is used throughout as an index into
 * m_plantSkillSortList, so the two must stay in the same order. Upgrade checks costs through
 * SkillManager, then either sends a plain study or upgrade request or offers a paid top-up dialog
 * whose OK button calls CheckAndSendStudyOrUpgradeReq. All three requests share onNetworkResponse,
 * which applies balances and raises the local skill level on success, and tab flags are redrawn on
 * each user data change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TaltaNex.Network;

public class SkillStudyAndUpdateLayer : BackDeal {
	public UIStudySkillDetailInfo m_studySkillDetailInfo;
	public WallAndCloseAndTitle m_wallAndCloseAndTitle;
	public UIGrid m_parent;
	/// <summary>
	/// Tab index now shown. It stays -1 until the first ChangeFamily call, so that call's
	/// early-return check always lets the first build through.
	/// </summary>
	private int m_oldFamily = -1;

	/// <summary>
	/// Skills of the current family after sorting; position i matches grid item i and MenuGroup
	/// index i.
	/// </summary>
	private List<SkillSortInfo> m_plantSkillSortList = new List<SkillSortInfo>();
	/// <summary>
	/// Set only once DelayShowGuide has run, so the automatic OnClickSkill(0) made from Start does
	/// not advance the guide.
	/// </summary>
	private bool m_isStartShowGuide = false;

	public Camera m_camera;

	/// <summary>
	/// Cost data captured in Upgrade when materials are short, and read later by
	/// CheckAndSendStudyOrUpgradeReq after the dialog's OK.
	/// </summary>
	private LackMaterialInfo m_skillLackMaterialInfo;

	/// <summary>
	/// Four tab flags; entries 0 to 3 show the tip state of families 1, 2, 3 and 0 in that order.
	/// </summary>
	public UISprite[] m_canStudyFlagList;

	/// <summary>
	/// Registers for back-key handling (undone in OnDestroy), builds tab 0 at once, starts the
	/// delayed guide step and subscribes to user data changes to refresh the tab flags.
	/// </summary>
	void Start()
	{
		BackDealManager.getInstance().Add(this);
		m_wallAndCloseAndTitle.SetTitle(string.Empty);
		ChangeFamily(0);
		StartCoroutine("DelayShowGuide");
		UserData.GetInstance().AddNotify(new DataChangeNotify(reflashStudyFlag));
	}

	/// <summary>
	/// Runs on each user data change: it records tip ids, clears the tip of the family now on
	/// screen and redraws the flags. The tab-to-family mapping matches ChangeFamily (0 gives 1, 1
	/// gives 2, 2 gives 3, 3 gives 0), and an unset tab (-1) is treated as tab 0.
	/// </summary>
	private void reflashStudyFlag()
	{
		StudySkillTipedInfo.getInstance().AddTipedSkillId();

		int old = m_oldFamily;
		if(m_oldFamily == -1)
		{
			old = 0;
		}

		int s = 1;
		if(old == 1)
		{
			s = 2;
		}
		else if(old == 2)
		{
			s = 3;
		}
		else if(old == 3)
		{
			s = 0;
		}

		StudySkillTipedInfo.getInstance().clearFamilyTip(s);

		ShowFlag();
	}

	
	/// <summary>
	/// Waits 0.1 seconds before adding the first guide step; from then on, skill clicks also add
	/// guide steps.
	/// </summary>
	private IEnumerator DelayShowGuide()
	{
		yield return new WaitForSeconds(0.1f);
		
		m_isStartShowGuide = true;
		
		GuideManager.getInstance().AddStep(m_camera);
	}
	
	void OnDestroy()
	{
		// Unsubscribes with a new delegate built from the same method and target, which matches
		// the one added in Start.
		UserData.GetInstance().RemoveNotify(new DataChangeNotify(reflashStudyFlag));
		BackDealManager.getInstance().Del(this);
	}
	
	/// <summary>
	/// The device back key behaves like the exit button and loads the main menu scene.
	/// </summary>
	public override void DealBackKey()
	{
		OnExitClicked(null);
	}
	
	private void OnExitClicked(GameObject go)
	{
		CommonFunc.LoadNewLevel("MainMenuScene");
	}
	
	/// <summary>
	/// Shows entry idx of m_plantSkillSortList in the detail panel. An idx of -1 clears the panel
	/// and passes -1 and false to the button setup, which happens for a family with no skills.
	/// </summary>
	private void OnClickSkill(int idx)
	{
		if(m_isStartShowGuide)
		{
			GuideManager.getInstance().AddStep(m_camera);
		}

		if(idx == -1)
		{
			m_studySkillDetailInfo.SetInfo(null);
			m_studySkillDetailInfo.DealStudyOrUpgradeBtn(-1, false);
		}
		else
		{
			cap_plant_skill plantSkill = m_plantSkillSortList[idx].plantSkill;
		
			m_studySkillDetailInfo.SetInfo(plantSkill);
			m_studySkillDetailInfo.DealStudyOrUpgradeBtn(plantSkill.skill_id,true);
		}
	}

	private void ShowFlag()
	{
		m_canStudyFlagList[0].gameObject.SetActive(StudySkillTipedInfo.getInstance().isFamilyNeedTip(1));
		m_canStudyFlagList[1].gameObject.SetActive(StudySkillTipedInfo.getInstance().isFamilyNeedTip(2));
		m_canStudyFlagList[2].gameObject.SetActive(StudySkillTipedInfo.getInstance().isFamilyNeedTip(3));
		m_canStudyFlagList[3].gameObject.SetActive(StudySkillTipedInfo.getInstance().isFamilyNeedTip(0));
	}
	
	/// <summary>
	/// Switches to tab idx; for example, idx 3 maps to family 0. The family tip is cleared and the
	/// flags are redrawn even when idx is already shown, and only after that does the early return
	/// skip the rebuild.
	/// </summary>
	private void ChangeFamily(int idx)
	{
		int family = 1;
		if(idx == 1)
		{
			family = 2;
		}
		else if(idx == 2)
		{
			family = 3;
		}
		else if(idx == 3)
		{
			family = 0;
		}

		StudySkillTipedInfo.getInstance().clearFamilyTip(family);
		ShowFlag();

		if(m_oldFamily == idx)
		{
			return;
		}


		m_oldFamily  = idx;
		
		// Old grid children and MenuGroup entries are dropped before new ones are added, so
		// indexes start again at 0.
		CommonFunc.DestroyAllChild(m_parent.transform);
		MenuGroup menuGroup = m_parent.GetComponent<MenuGroup>();
		menuGroup.DelAllItem();
		
		m_plantSkillSortList.Clear();
		
		List<cap_plant_skill> plantSkillList = SkillManager.getInstance().GetPlantSkillList(family);
		List<cap_plant_skill_study> plantSkillStudyList = null;
		// Study rows are fetched with level id 1 and scanned for each skill. The first row whose
		// skill_id matches sets the minimum player level, and 100000 stays when none matches.
		plantSkillStudyList = PersistenceGameData.GetInstance().getPlantSkillStudyListByLevelId(1);
		foreach(cap_plant_skill item in plantSkillList)
		{
			SkillSortInfo info = new SkillSortInfo();
			info.plantSkill = item;
			info.minStudyPlayerLevel = 100000;
			foreach(cap_plant_skill_study studyItem in plantSkillStudyList)
			{
				if(studyItem.skill_id == item.skill_id)
				{
					info.minStudyPlayerLevel = studyItem.study_player_min_level;
					break;
				}
			}
			m_plantSkillSortList.Add(info);
		}
		
		// This order decides grid order and the index that every selection lookup uses.
		m_plantSkillSortList.Sort(new PlantSkillComparer());
		
		for(int i = 0; i < m_plantSkillSortList.Count; i++)
		{
			GameObject item = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/PlantLayer/Skill/StudySkillItem", m_parent.transform, new Vector3(0,0,0));
			menuGroup.AddMenuGroupItemByIdx(item, i);
			
			StudySkillItem plantSkillItem = item.GetComponent<StudySkillItem>();
			// Every item except the first gets its guide step id set; the first keeps the prefab's
			// value.
			if(i != 0)
			{
				GuideClickObject guildClick = item.GetComponent<GuideClickObject>();
				guildClick.stepId = 62;
			}

			plantSkillItem.SetInfo(m_plantSkillSortList[i].plantSkill);
		}
		
		m_parent.Reposition();


		// Selects the first skill, or clears the panel when the family has no skills.
		if(m_plantSkillSortList.Count > 0)
		{
			OnClickSkill(0);
		}
		else
		{
			OnClickSkill(-1);
		}
	}
	
	/// <summary>
	/// Each send shows the waiting indicator, and onNetworkResponse hides it on both success and
	/// network error.
	/// </summary>
	private void SendUpgradeSkillReq(int skillId)
	{
		UpgradeSkillReq upgradeSkillReq = new UpgradeSkillReq();
		upgradeSkillReq.id = UserData.GetInstance().GetPlayerInfoId();
		upgradeSkillReq.token = UserData.GetInstance().GetPlayerInfoToken();
		upgradeSkillReq.skillId = skillId;
		
		NetWorkManager.getInstance().sendRequest(20, upgradeSkillReq, new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
		Waiting.ShowWaiting();
	}

	private void SendPurchaseUpgradeSkillReq(int skillId)
	{
		PurchaseUpgradeSkillReq purchaseUpgradeSkillReq = new PurchaseUpgradeSkillReq();
		purchaseUpgradeSkillReq.id = UserData.GetInstance().GetPlayerInfoId();
		purchaseUpgradeSkillReq.token = UserData.GetInstance().GetPlayerInfoToken();
		purchaseUpgradeSkillReq.skillId = skillId;
		// purType is fixed at 1 for this quick-buy upgrade.
		purchaseUpgradeSkillReq.purType = 1;
		
		NetWorkManager.getInstance().sendRequest(20, purchaseUpgradeSkillReq, new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
		Waiting.ShowWaiting();
	}
	
	
	private void SendStudySkillReq(int skillId)
	{
		SkillStudyReq studyReq = new SkillStudyReq();
		studyReq.id = UserData.GetInstance().GetPlayerInfoId();
		studyReq.token = UserData.GetInstance().GetPlayerInfoToken();
		studyReq.skillId = skillId;
		
		NetWorkManager.getInstance().sendRequest(20, studyReq, new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
		Waiting.ShowWaiting();
	}
	
	/// <summary>
	/// Applies a successful server result locally. It raises the selected skill's level by one (or
	/// adds the skill at level 1), flags SkillCache for refresh, then redraws the detail panel and
	/// that one grid item. The item is found by child index, which relies on grid children being in
	/// list order.
	/// </summary>
	private void KeepSkillLevel()
	{
		MenuGroup menuGroup = m_parent.GetComponent<MenuGroup>();
		
		cap_plant_skill plantSkill = m_plantSkillSortList[menuGroup.GetSelectItem()].plantSkill;
		
		StudySkillData.getInstance().AddSkillLevel(plantSkill.skill_id);
		SkillCache.getInstance().m_needReflash = true;
		OnClickSkill(menuGroup.GetSelectItem());
		StudySkillItem plantSkillItem = m_parent.transform.GetChild(menuGroup.GetSelectItem()).gameObject.GetComponent<StudySkillItem>();
		plantSkillItem.SetInfo(m_plantSkillSortList[menuGroup.GetSelectItem()].plantSkill);
	}
	
	/// <summary>
	/// Responses are told apart by head code and cast to the matching response type. On success,
	/// balances are applied before KeepSkillLevel redraws.
	/// </summary>
	void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
	{
		if (errorType == JR_NetContants.MessageError.NONE)
		{
			Waiting.HideWaiting();
			if(msg.head.code == 221111)
			{
				SkillStudyResp studyResp = (SkillStudyResp)msg.message;
				if(studyResp.errorCode == 0)
				{
					UserData.GetInstance().ChangeUserBalance(studyResp.balanceInfo);
					UserData.GetInstance().ChangeUserBalance(studyResp.diamondBalanceInfo);
					KeepSkillLevel();


					// A nonzero guideId in a study response starts that guide, and the guide is
					// shown only if guiding begins.
					if(studyResp.guideId != 0)
					{
						GuideManager.getInstance().SetGuideId(studyResp.guideId);
						GuideManager.GuideState state = GuideManager.getInstance().StartGuiding();
						if (state == GuideManager.GuideState.BeginGuiding)
						{
							GuideManager.getInstance().ShowGuild(m_camera, 0);
						}
					}


					SoundPlayer.getInstance().playSoundEffectById(69);
					Toast.showToast(StringInfo.getString(StringInfo.STR_SKILL_STUDY_SUC), ToastConfig.ToastShowLength.minddleLen);
				}
				else
				{
					// Only a failed study ends the guide; failed upgrades just show the server
					// message.
					GuideManager.getInstance().EndGuid();
					Toast.showToast(studyResp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
				}
			}
			else if(msg.head.code == 221112)
			{
				UpgradeSkillResp upgradeResp = (UpgradeSkillResp)msg.message;
				if(upgradeResp.errorCode == 0)
				{
					UserData.GetInstance().ChangeUserBalance(upgradeResp.balanceInfo);
					UserData.GetInstance().ChangeUserBalance(upgradeResp.diamondBalanceInfo);
					KeepSkillLevel();
					SoundPlayer.getInstance().playSoundEffectById(16);
					Toast.showToast(StringInfo.getString(StringInfo.STR_SKILL_UPDATE_SUC), ToastConfig.ToastShowLength.minddleLen);
				}
				else
				{
					Toast.showToast(upgradeResp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
				}
			}
			else if(msg.head.code == 221145)
			{
				PurchaseUpgradeSkillResp upgradeResp = (PurchaseUpgradeSkillResp)msg.message;
				if(upgradeResp.errorCode == 0)
				{
					UserData.GetInstance().ChangeUserBalance(upgradeResp.nbBalanceInfo);
					UserData.GetInstance().ChangeUserBalance(upgradeResp.diamondBalanceInfo);
					KeepSkillLevel();
					SoundPlayer.getInstance().playSoundEffectById(16);
					Toast.showToast(StringInfo.getString(StringInfo.STR_SKILL_UPDATE_SUC), ToastConfig.ToastShowLength.minddleLen);
				}
				else
				{
					Toast.showToast(upgradeResp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
				}
			}
		}
		else
		{
			// On a network error only the waiting indicator is hidden; no toast is shown and no
			// state changes.
			Waiting.HideWaiting();
		}
	}
	
	/// <summary>
	/// An unlearned skill always gets a study request, whatever isQuickBuy is. A learned skill gets
	/// a plain upgrade, or a purchase upgrade when isQuickBuy is true.
	/// </summary>
	private void SendStudyOrUpgradeReq(bool isQuickBuy)
	{
		MenuGroup menuGroup = m_parent.GetComponent<MenuGroup>();

		cap_plant_skill plantSkill = m_plantSkillSortList[menuGroup.GetSelectItem()].plantSkill;

		if(!SkillManager.getInstance().IsSkillStudyed(plantSkill.skill_id))
		{
			SendStudySkillReq(plantSkill.skill_id);
		}
		else
		{
			if(!isQuickBuy)
			{
				SendUpgradeSkillReq(plantSkill.skill_id);
			}
			else
			{
				SendPurchaseUpgradeSkillReq(plantSkill.skill_id);
			}
		}
	}
	
	/// <summary>
	/// Called by the top-up dialog's OK button, which names this method by string, so the two must
	/// stay in step. payType 1 checks coins and only shows a toast when short, payType 2 checks
	/// diamonds and opens the recharge dialog, and any other pay type sends without a check.
	/// Example: a lackNum of 600 with 500 coins stops here.
	/// </summary>
	private void CheckAndSendStudyOrUpgradeReq()
	{
		if(m_skillLackMaterialInfo.payType == 1)
		{
			uint money = UserData.GetInstance().GetPlayerInfo().billingMoney;

			if(money < m_skillLackMaterialInfo.lackNum)
			{
				Toast.showToast("您的金币不足。", ToastConfig.ToastShowLength.shortLen);
				return;
			}
		}
		else if(m_skillLackMaterialInfo.payType == 2)
		{
			uint diamond = UserData.GetInstance().GetPlayerInfo().diamond;
			
			if(diamond < m_skillLackMaterialInfo.lackNum)
			{
				CommonFunc.RechargeDialog(gameObject);
				return;
			}
		}

		SendStudyOrUpgradeReq(true);
	}

	private void Recharge()
	{
		CommonFunc.Recharge(transform);
	}
	
	private void Upgrade(GameObject item)
	{
		MenuGroup menuGroup = m_parent.GetComponent<MenuGroup>();
		
		cap_plant_skill plantSkill = m_plantSkillSortList[menuGroup.GetSelectItem()].plantSkill;
		
		//是否有学习或升级这个技能的name材料
		string skillDetailLackInfo = SkillManager.getInstance().GetStudyOrUpdateSkillLackInfo(plantSkill.skill_id);
		// An empty result means nothing is lacking, so a plain request goes out; it is also empty
		// while guiding or when there is no study row.
		if(skillDetailLackInfo == string.Empty)
		{
			SendStudyOrUpgradeReq(false);
		}
		else
		{
			// m_lackMaterial is set as a side effect of the call above and must be read after it.
			// False means coins, diamonds, level or an unbuyable material is short, so the player
			// only gets a toast and a sound.
			if(!SkillManager.getInstance().m_lackMaterial)
			{
				Toast.showToast(skillDetailLackInfo, ToastConfig.ToastShowLength.minddleLen);
				SoundPlayer.getInstance().playSoundEffectById(19);
			}
			else
			{
				// Kept in a field because the dialog callback runs later and takes no arguments.
				m_skillLackMaterialInfo = SkillManager.getInstance().GetStudyOrUpdateSkillLackMaterialInfo(plantSkill.skill_id);

				DialogBtnDefine okDialog = new DialogBtnDefine();
				if(!SkillManager.getInstance().IsSkillStudyed(plantSkill.skill_id))
				{
					okDialog.BtnText = "学习";
				}
				else
				{
					okDialog.BtnText = "升级";
				}
				okDialog.ClickBtnListener = gameObject;
				okDialog.ClickFuncName = "CheckAndSendStudyOrUpgradeReq";
				okDialog.closeDialog = true;
				
				
				DialogBtnDefine noDialog = new DialogBtnDefine();
				noDialog.BtnText = "取消";
				noDialog.closeDialog = true;


				// The cost tip ends with the material name, and the study or upgrade question is
				// appended to it.
				string tip = m_skillLackMaterialInfo.tip;
				if(!SkillManager.getInstance().IsSkillStudyed(plantSkill.skill_id))
				{
					//"技能材料不足，你愿意花费1000金币购买10个(刺豚穗)学习技能吗？"
					tip += "学习技能吗？";
				}
				else
				{
					//"技能材料不足，你愿意花费1000金币购买10个(刺豚穗)升级技能吗？"
					tip += "升级技能吗？";
				}
				
				DialogManager.showTwoBtnTextCommonDialog(tip, okDialog, noDialog);
			}
		}
	}
}
