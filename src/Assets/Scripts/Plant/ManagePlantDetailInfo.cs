/*
 * Shows a plant's detail panel with damage type, stars, skill slots and computed totals, and lets
 * the player equip a learned skill into a slot through a server request. initPlantDetailInfo
 * builds a working skill list from the plant's current skills plus one extra entry taken from
 * SpriteHouseData's advance info. refreshPlantSkill then redraws the slot icons, and
 * refreshPlantAttribute recomputes the stats. OnSkillSelect records the chosen slot and opens the
 * select list; equipSkill sends the request, and onNetworkResponse writes the accepted skill into
 * that slot and redraws. currentSelectSkillIdx and waitEquipSkill carry state from the request to
 * its response.
 */
using System.Collections.Generic;
using UnityEngine;
using TaltaNex.Network;
using ProtocolBuffer;

public class ManagePlantDetailInfo : MonoBehaviour {
	public Transform topParent;
    public UILabel damageTypeName;
    
    public UILabel hp;
    public UILabel attack;
    public UILabel crit;
    
    public UILabel defense;
    public UILabel parry;
    
    public UILabel magic_defense;
    public UILabel magic_parry;
    
    public Transform starParent;
    
    public Transform[] skillCells;
    public Transform skillIconParent;
    
    public ManageSelectList selectListManager;
    private user_plant currentPlantInfo;
    /// <summary>
    /// Working copy of the slot list: the plant's own skills followed by the recommended or
    /// placeholder entry; slot indices from CellIndex index into it directly.
    /// </summary>
    private List<SkillInfo> currentSkillInfo;
    /// <summary>
    /// Holds -1 after initialisation, meaning no slot has been chosen; OnSkillSelect sets it, and
    /// equipSkill and the response handler read it.
    /// </summary>
    private int currentSelectSkillIdx;
    /// <summary>
    /// Skill sent in the pending equip request, kept until the response arrives so it can be
    /// written into the slot.
    /// </summary>
    private SkillInfo waitEquipSkill;//存储主动和被动的技能推荐技能

    void Start()
    {
    }
	
	//初始化宠物信息
	public void initPlantDetailInfo(user_plant info) {
		currentPlantInfo = info;
        // A new list is built so that replacing a slot on equip does not change the plant's own
        // currentSkillInfoList.
        currentSkillInfo = new List<SkillInfo>();
        for (int i = 0; i < info.plantInfo.currentSkillInfoList.Count; ++i)
        {
            currentSkillInfo.Add(info.plantInfo.currentSkillInfoList[i]);
        }
        SkillInfo recommandSkillInfo = null;
        List<PlayerPlantAdvanceInfo> tmpPlayerPlantAdvanceInfoList =
            SpriteHouseData.GetInstance().getPlayerPlantAdvanceInfoList();
        // The first advance-info entry whose playerPlantId matches supplies the extra skill; any
        // later matches are ignored.
        foreach (PlayerPlantAdvanceInfo i in tmpPlayerPlantAdvanceInfoList)
        {
            if (i.playerPlantId == currentPlantInfo.plantInfo.playerPlantId)
            {
                recommandSkillInfo = i.skillInfo;
                break;
            }
        }
        // An entry is always appended, either the found skill or a fresh SkillInfo, so the list
        // has one more slot than the plant's own skills; the placeholder is drawn as unequipped
        // when its skillId is 0.
        if (recommandSkillInfo == null)
        {
            SkillInfo emptyInfo = new SkillInfo();
            currentSkillInfo.Add(emptyInfo);
        }
        else
        {
            currentSkillInfo.Add(recommandSkillInfo);
        }

        // Selection and pending skill are reset so a previous plant's choice cannot carry into the
        // next equip.
        currentSelectSkillIdx = -1;
        waitEquipSkill = null;

        damageTypeName.text = 
            CommonFunc.getPlantDamageTypeShortName(info.plantDetail.attack_attibute);

        PlantStarManager.GetInstance().ShowPlantStar(info.plantDetail, starParent,
                                                     Vector3.zero);

        // 加上推荐技能以后的数据
        refreshPlantSkill(currentSkillInfo);
	}

    /// <summary>
    /// Redraws every slot from skillList, then refreshes the totals unless slot 0 was the last one
    /// selected. Index 4 is the passive slot gated by advances; other indices draw an icon when
    /// skillId is nonzero and a red unequipped label otherwise.
    /// </summary>
    private void refreshPlantSkill(List<SkillInfo> skillList)
    {
        if (skillList == null)
        {
            Debug.LogError("ManagePlantDetailInfo$skillList is null");
            return;
        }
        // Previously created icons are removed first; without this, each refresh would stack new
        // icons on top of the old ones.
        CommonFunc.DestroyAllChild(skillIconParent);
        for (int i = 0; i < skillList.Count; ++i)
        {
            SkillInfo skillInfo = skillList[i];
            // 4号位被动技能，当宠物进阶数达到2时开启
            if (i == 4)
            {
                // With fewer than two advances the slot shows its lock and no icon, whatever skill
                // the list holds at that index.
                if (currentPlantInfo.GetAdvanceNum() < 2)
                {
                    //显示未开启
                    CellIndex idx = skillCells[4].GetComponent<CellIndex>();
                    
                    idx.m_bg.gameObject.SetActive(false);
                    idx.m_lock.gameObject.SetActive(true);
                    
                    skillCells[4].GetComponentInChildren<UILabel>().text =
                        "[ff0000]未装备[-]";
                }
                else
                {
                    CellIndex idx = skillCells[4].GetComponent<CellIndex>();
                    idx.m_bg.gameObject.SetActive(true);
                    idx.m_lock.gameObject.SetActive(false);
                    if (skillInfo.skillId != 0)
                    {
                        // Icons are created under the shared skillIconParent at the cell's local
                        // position rather than inside the cell, which is why clearing
                        // skillIconParent removes all of them.
                        GameObject skillIcon = CommonFunc.CreateGameObjectByPath(
                            "Prefab/MainMenuScene/PlantLayer/IconNode",
                            skillIconParent,
                            skillCells[4].localPosition );
                        IconNode iconNode =
                            skillIcon.GetComponent<IconNode>();
                        iconNode.initIconNode(skillInfo.skillId, skillInfo.skillLevel, -1);
                        
                        // The label shows the skill name from PersistenceGameData in yellow NGUI
                        // colour markup; the closing [-] restores the previous colour.
                        skillCells[4].GetComponentInChildren<UILabel>().text =
                            "[ffff00]" +
                            PersistenceGameData.GetInstance()
                                               .getPlantSkillById(
                                                    skillInfo.skillId).skill_name +
                            "[-]";
                    }
                    else
                    {
                        skillCells[4].GetComponentInChildren<UILabel>().text =
                            "[ff0000]未装备[-]";
                    }
                }
            }
            else if(skillInfo.skillId == 0)
            {
                skillCells[i].GetComponentInChildren<UILabel>().text = "[ff0000]未装备[-]";
            } 
            else
            {
                GameObject skillIcon = CommonFunc.CreateGameObjectByPath(
                    "Prefab/MainMenuScene/PlantLayer/IconNode",
                    skillIconParent, 
                    skillCells[i].localPosition);
                IconNode iconNode = skillIcon.GetComponent<IconNode>();
                iconNode.initIconNode(skillInfo.skillId, skillInfo.skillLevel, -1);
                skillCells[i].GetComponentInChildren<UILabel>().text =
                    "[ffff00]" +
                        PersistenceGameData.GetInstance()
                                           .getPlantSkillById(skillInfo.skillId).skill_name +
                    "[-]";
            }
        }
        // 除了新装备刷新全部属性
        if (currentSelectSkillIdx != 0)
        {
            refreshPlantAttribute(skillList);
        }
    }

    private void refreshPlantAttribute(List<SkillInfo> skillList)
    {
        // Totals come from PlantTotalAttribute using the plant, the full slot list including the
        // extra entry, and the player array, so the displayed stats reflect equipped skills.
        PlantTotalAtributeInfo info = PlantTotalAttribute.
            GetInstance().
            GetPlantTotalAtribute(currentPlantInfo, 
                                  skillList,
                                  UserInstanceData.GetInstance().GetPlayerArray(),
                                  null, null);
        // The result fields are already strings and are assigned without further formatting.
        hp.text = info.plantHP;
        attack.text = info.plantAttack;
        defense.text = info.plantPhysicalDefence;
        magic_defense.text = info.plantMagicDefence;

        crit.text = info.critProbability;
        parry.text = info.physicalParryProbability;
        magic_parry.text = info.magicParryProbability;
    }
    
    void OnSkillSelect(GameObject skillCell) {
        CellIndex cellIndex = skillCell.GetComponent<CellIndex>();
        currentSelectSkillIdx = cellIndex.m_index;
        // Slot 4 opens the list only when the advance count is exactly two; otherwise a toast says
        // the slot is locked and no state other than the selected index changes.
        if (currentSelectSkillIdx == 4)
        {
            if (currentPlantInfo.GetAdvanceNum() != 2)
            {
                Toast.showToast("宠物需要进阶到第三阶段，才能开启该被动技能格。",
                                ToastConfig.ToastShowLength.shortLen);
            }
            else
            {
                // The index here is 4, so the list opens as PassiveSkill.
                selectListManager.
                    initPlantSkillList(
                        currentSelectSkillIdx == 0 ?
                            ManageSelectList.selectListType.ActiveSkill :
                            ManageSelectList.selectListType.PassiveSkill,
                        StudySkillData.getInstance().GetStudyedSkillList(),
                        currentSkillInfo,
                        currentPlantInfo.plantDetail.family,
                        currentPlantInfo.plantDetail.attack_attibute);
            }
        }
        else
        {
            // Slot 0 opens the active-skill list and every other slot the passive list; the
            // learned skills, the current slots, the family and the damage attribute are passed
            // along.
            selectListManager.
                initPlantSkillList(
                    currentSelectSkillIdx == 0 ?
                        ManageSelectList.selectListType.ActiveSkill :
                        ManageSelectList.selectListType.PassiveSkill,
                    StudySkillData.getInstance().GetStudyedSkillList(),
                    currentSkillInfo,
                    currentPlantInfo.plantDetail.family,
                    currentPlantInfo.plantDetail.attack_attibute);
        }
    }
    
    /// <summary>
    /// A null skill returns before any state changes. The replaced id is read from the selected
    /// slot, so OnSkillSelect must already have set currentSelectSkillIdx to a valid index; an
    /// empty slot sends 0.
    /// </summary>
    public void equipSkill(SkillInfo skill) {
        if(skill == null)
        {
            return;
        }
        waitEquipSkill = skill;
        int replacedSkill = currentSkillInfo[currentSelectSkillIdx].skillId;

        requestEquipSkill(waitEquipSkill.skillId, replacedSkill);
        
        // 引导信息
        Camera mCamera = NGUITools.FindInParents<Camera>(gameObject);
        // The guide step is added right after sending, without waiting for the server's response.
        GuideManager.getInstance().AddStep(mCamera);
    }
    
    void requestEquipSkill(int skillId, int replacedSkillId) {
        // The waiting indicator stays up until onNetworkResponse hides it.
        Waiting.ShowWaiting();
        EquipSkillReq req = new EquipSkillReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        req.playerPlantId = currentPlantInfo.plantInfo.playerPlantId;
        req.skillId = skillId;
        req.replacedSkillId = replacedSkillId;
        // Request type 20 carries the player id, token and plant id along with the new and
        // replaced skill ids; the reply is routed to onNetworkResponse.
        NetWorkManager.getInstance().sendRequest(
                            20, 
                            req, 
                        new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
    }
    
    /// <summary>
    /// Only EQUIP_SKILL_RESP is handled; a transport error just hides the waiting indicator and
    /// leaves the slots unchanged.
    /// </summary>
    void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg){
        if (errorType == JR_NetContants.MessageError.NoError) {
            switch (msg.head.code) {
            case (int)MsgTypeServer.EQUIP_SKILL_RESP:   //新手引导3 宠物详情操作
                Waiting.HideWaiting();
                EquipSkillResp resp = (EquipSkillResp)msg.message;
                if (resp.errorCode == 0) {
                    Toast.showToast(StringInfo.
                                    getString(StringInfo.STR_SKILL_EQUIP_SUC),
                                    ToastConfig.ToastShowLength.shortLen);
                    // Refresh Skill Icon 刷新
                    currentSkillInfo[currentSelectSkillIdx] = waitEquipSkill;
                    refreshPlantSkill(currentSkillInfo);

                    // Slot 4 is saved back into SpriteHouseData's advance info by plant id, which
                    // is where initPlantDetailInfo looks for the extra entry next time.
                    if (currentSelectSkillIdx == 4)
                    {
                        SpriteHouseData.GetInstance()
                                       .setPlayerPlantAdvanceInfoListByPlayerPlantIdAndSkillInfo(
                                            currentPlantInfo.plantInfo.playerPlantId,
                                            waitEquipSkill);
                    }
                    // A nonzero guideId from the server sets and starts the next guide step, which
                    // is shown only when StartGuiding returns BeginGuiding.
                    if (resp.guideId != 0)
                    {
                        GuideManager.getInstance().SetGuideId(resp.guideId);

                        GuideManager.GuideState state = 
                            GuideManager.getInstance().StartGuiding();
                        if (state == GuideManager.GuideState.BeginGuiding)
                        {
                            var mCamera = 
                                NGUITools.FindInParents<Camera>(this.gameObject);
                            GuideManager.getInstance().ShowGuild(mCamera, 0);
                        }
                    }
                } else {
                    // On a server error the guide is ended and the server's message is shown in a
                    // toast; the slot keeps its old skill.
                    GuideManager.getInstance().EndGuid();
                    Toast.showToast(resp.errorMessage, 
                                    ToastConfig.ToastShowLength.minddleLen);
                }
                break;
                default:
                break;
            }
        } else {
            Waiting.HideWaiting();
        }
    }
    
    void OnEvolutionMap() {
        // The evolution map is created beside this panel under topParent's parent and given the
        // plant's plant_id together with the constant 7.
        GameObject evolutionMapObj = CommonFunc.CreateGameObjectByPath(
            "Prefab/MainMenuScene/PlantLayer/EvolutionMap",
            topParent.parent,
            new Vector3(40, 40, 0));
        evolutionMapObj.GetComponent<ManageEvolutionMap>()
            .initEvolutionMap(currentPlantInfo.plantDetail.plant_id, 7);
    }
    
    void OnPartnerClick()
    {
    	// The partner list is created with no parent at z -2 and receives no data from this panel.
    	CommonFunc.CreateGameObjectByPath(
            "Prefab/MainMenuScene/PlantLayer/UIPartnerListLayer",
            null,
            new Vector3(0, 0, -2));
    }
}
