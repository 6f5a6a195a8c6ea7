/*
 * One reusable picker panel with three modes: choosing mix materials for ManagePlantMix, and
 * choosing an active or a passive skill for ManagePlantDetailInfo. Each init method clears the
 * grid, records the mode in currentType, shows the panel and fills it with item prefabs. Each
 * item's CellIndex stores an index back into the source data. OnItemClicked and OnOk then branch
 * on currentType. In mix mode they edit a private copy of the picked indexes and hand it to
 * refreshAddedPlant on OK. In skill mode, OK maps the highlighted row to a SkillInfo and calls
 * equipSkill. Cancel only hides the panel, so nothing is passed back.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManageSelectList : MonoBehaviour {

	[HideInInspector]
	public enum selectListType{
		ActiveSkill,
		PassiveSkill,
		PlantMix,
	}

	public UILabel title;
	public UILabel m_tip;
	public UIGrid listGrid;
	public UIDraggablePanel dragPanel;

	private selectListType currentType;
	/// <summary>
	/// The highlighted row. It is reset on every showSelf, so a row from an earlier list is not
	/// reused.
	/// </summary>
	private GameObject currentSelectItem;

	public Camera guideCamera;

	#region 融合
	public ManagePlantMix plantMixManager;
	/// <summary>
	/// A copy made in initPlantMixList, handed to ManagePlantMix only when OK is pressed.
	/// </summary>
	private List<int> addedPlantIndexList;//当前加入的动物,引用其他类的list
	#endregion

	#region 技能
	public ManagePlantDetailInfo plantDetailInfoManager;
	/// <summary>
	/// Equipped skills first, then normal ones, then damage-type mismatches. A row's grid index
	/// equals its position here.
	/// </summary>
	private List<StudyedSkillDetailInfo> userSkillList_sort;// 指向其它类技能列表的的sort后的，

	/// <summary>
	/// Count of equipped skills, which is the first index after them.
	/// </summary>
	private int availableSkillStartIdx;
	/// <summary>
	/// First index of the damage-type mismatched group.
	/// </summary>
	private int unavailableSkillStartIdx;
	#endregion

	private void Start(){
		// The click delta is set to zero while this panel exists and set back to 0.5 in OnDestroy.
		UICameraConfig.m_onClickDelta = 0;
	}

	private void OnDestroy(){
		//宠物融合界面关闭时还原默认值
		UICameraConfig.m_onClickDelta = 0.5f;
	}

	#region 融合列表
	/// <summary>
	/// 初始化 融合时的动物选择 列表
	/// </summary>
	/// <param name="userPlantList">User plant list.</param>
	/// <param name="addedPlantList">Added plant list.</param>
	/// <param name="mainPlantIndex">正在融合的动物的index.</param>
	public void initPlantMixList(List<user_plant> userPlantList, 
	                          List<int> addedPlantList, 
	                          int mainPlantIndex){
		CommonFunc.DestroyAllChild(listGrid.transform);
		currentType = selectListType.PlantMix;
		
		title.text = "选择材料";
		m_tip.text = string.Empty;

		
		//属性经验
		addedPlantIndexList = new List<int>(addedPlantList.Count);
		foreach (int i in addedPlantList) {
			addedPlantIndexList.Add(i);
		}
		
		showSelf();
		
		if(userPlantList == null) {
			Debug.LogError("initPlantMixList$ userPlantList is null");
			return;
		}
		///这样会引起一个问题，正在融合的动物可能不是最后一个！！所以判定主动物要往前一个循环
		int mainPlantFamily = userPlantList[mainPlantIndex].plantDetail.family;
		#region 被保护动物要往后排
		//初始为给定的值
		int[] plantCountForKey = new int[11]{0, 
											 11000,
											 12000,
											 13000,
											 14000,
											 15000,
											 16000,
											 17000,
											 18000,
											 19000,
											 20000};
		
		int statusIdx = 0;
		#endregion
		
		// Walks from the end of the list, so within a bucket a plant later in userPlantList gets a
		// smaller number and appears first.
		for(int i = userPlantList.Count -1; i >= 0; i --){
			if(mainPlantIndex == i){
				//正在融合的动物不要
				continue;
			}
			int plantLimitStatus = 0;
			// Bucket rules: an unusable VIP plant goes to 10. A free, unlocked plant goes by
			// family: the main plant's family is 0, families 1–5 are 1–5. A free but locked plant
			// is 6, isArray 3 is 7, isArray 2 is 8, and anything else is 9.
			if(!CommonFunc.VipPlantCanUsed(userPlantList[i].plantInfo.playerPlantId)){
				//QA,vip宠物不能用， VIP宠物脸上没有标记。直接调整顺序放在最后
				plantLimitStatus = user_plant.PLANT_VIP_LIMIT;
				statusIdx = 10;
			}else if(userPlantList[i].plantInfo.isArray == 0 && !PlayerPlantLockedData.getInstance().plantBeLocked(userPlantList[i].plantInfo.playerPlantId)){
				//未被锁定的放在最前面
				plantLimitStatus = 0;
				if(userPlantList[i].plantDetail.family == mainPlantFamily){
					//不知道为什么要特殊处理正在融合的宠物。
					statusIdx = 0;
				}else if(userPlantList[i].plantDetail.family == 1){
					statusIdx = 1;
				}else if(userPlantList[i].plantDetail.family == 2){
					statusIdx = 2;
				}else if(userPlantList[i].plantDetail.family == 3){
					statusIdx = 3;
				}else if(userPlantList[i].plantDetail.family == 4){
					statusIdx = 4;
				}else if(userPlantList[i].plantDetail.family == 5){
					statusIdx = 5;
				}
			}else if(userPlantList[i].plantInfo.isArray == 0 && PlayerPlantLockedData.getInstance().plantBeLocked(userPlantList[i].plantInfo.playerPlantId)){
				//被锁定的排第二
				plantLimitStatus = user_plant.PLANT_STUTAS_LOCKED;
				statusIdx = 6;
			}else if(userPlantList[i].plantInfo.isArray == 3){
				//属性练功的排第三
				plantLimitStatus = user_plant.PLANT_STUTAS_IN_PROPERTY;
				statusIdx = 7;
			}else if(userPlantList[i].plantInfo.isArray == 2){
				//可比赛的排第4
				plantLimitStatus = user_plant.PLANT_STUTAS_IN_MATCH;
				statusIdx = 8;
			}else {
				//角色数组中的宠物排在后面
				plantLimitStatus = user_plant.PLANT_STUTAS_IN_PLANT_ARRAY;
				statusIdx = 9;
			}
			
			GameObject item = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/PlantLayer/SelectPlantMixItem", 
			                                                    listGrid.transform, 
			                                                    Vector3.zero);//加载到列表中
			//FP-3020 宠物融合界面的宠物列表排序调整
			item.name = (10000 + plantCountForKey[statusIdx]).ToString();

            item.GetComponent<SelectPlantMixItem>().initPlantMixItem(userPlantList[i],
			                                                         addedPlantIndexList.Contains(i),//是否添加过该动物
			                                                         mainPlantFamily,
			                                                         gameObject,
			                                                         plantLimitStatus);
			
			// Keeps the original list index, so clicks map back to userPlantList after the grid
			// reorders by name.
			item.GetComponent<CellIndex>().m_index = i;
			plantCountForKey[statusIdx] ++;
		}
		// With sorted set, the grid orders its children by name on the next reposition.
		listGrid.sorted = true;
		listGrid.repositionNow = true;

		GuideManager.getInstance().AddStep(guideCamera);
	}
	#endregion

	#region 功能技能列表
	/// <summary>
	/// 初始化 技能列表
	/// </summary>
	/// <param name="type">列表类型</param>
	/// <param name="userSkillList">功能技能列表</param>
	/// <param name="allEquipedSkill">所有宠物的技能</param>
	/// <param name="plantFamily">当前宠物家族</param>
	/// <param name="plantDamageType">当前宠物功能技能伤害类型</param>
	public void initPlantSkillList(selectListType type, 
	                               List<StudyedSkillDetailInfo> userSkillList, 
	                               List<SkillInfo> allEquipedSkill,
                                   int plantFamily,
	                               int plantDamageType){
		CommonFunc.DestroyAllChild(listGrid.transform);
		currentType = type;
		title.text = currentType == selectListType.ActiveSkill ? StringInfo.getString(StringInfo.STR_INITIATIVE_SKILL) : StringInfo.getString(StringInfo.STR_UNACTIVE_SKILL);
		
		// Passive mode starts with the no-passive-skill tip, which is cleared below if any skill
		// passes the filters.
		if(currentType != selectListType.ActiveSkill){
			m_tip.text = StringInfo.getString(StringInfo.STR_NO_UNACTIVE_SKILL);
		}else{
			m_tip.text = string.Empty;
		}
		
		showSelf();
		
		if(userSkillList == null) {
			Debug.LogError("initPlantSkillList$ userSkillList is null");
			return;
		}
		
		//把可用的技能放在前面，不可用技能放在后面
        List<StudyedSkillDetailInfo> userSkillList_sort_availabe = new List<StudyedSkillDetailInfo>();
        List<StudyedSkillDetailInfo> userSkillList_sort_unavailabe = new List<StudyedSkillDetailInfo>();
        List<StudyedSkillDetailInfo> userSkillList_sort_ourdated = new List<StudyedSkillDetailInfo>();
		for (int i = 0; i < userSkillList.Count; i++) {
			// Skills with skill_nature 1 are kept only in active mode and skipped in passive mode.
			if(currentType == selectListType.ActiveSkill){
				//主动，跳过被动
				if(userSkillList[i].m_plantSkill.skill_nature != 1){
					continue;
				}
			}else if(currentType == selectListType.PassiveSkill){
				//被动，跳过主动
				if(userSkillList[i].m_plantSkill.skill_nature == 1){
					continue;
				}
			}
			//跳过不匹配的system
            if (plantFamily != 4 && plantFamily != 5 && userSkillList[i].m_plantSkill.family != 0
                && userSkillList[i].m_plantSkill.family != plantFamily)
            {
				continue;
			}
			
			//检查是否已 装备
			bool isEquiped = false;
			foreach (SkillInfo skill in allEquipedSkill) {
				if(userSkillList[i].m_skillInfo.skillId == skill.skillId){
					//已经装备该技能
					isEquiped = true;
					break;
				}
			}
			
			
			// Skills equipped on any plant in allEquipedSkill go first. An unequipped skill goes
			// to the normal group unless the damage types are 1 and 2 crossed, in which case it
			// goes last.
			if(isEquiped){
                userSkillList_sort_availabe.Add(userSkillList[i]);
			}else{
				//未装备，检测damageType是否匹配
				if(plantDamageType == 1 && userSkillList[i].m_plantSkill.skill_damage_type == 2){
                    //是魔攻的话排在后面
                    userSkillList_sort_ourdated.Add(userSkillList[i]);
				}else if(plantDamageType == 2 && userSkillList[i].m_plantSkill.skill_damage_type == 1){
                    //是物理伤害排后
                    userSkillList_sort_ourdated.Add(userSkillList[i]);
				}else{
					//正常的排前面
                    userSkillList_sort_unavailabe.Add(userSkillList[i]);
				}
			}
		}
        // For example, 2 equipped, 3 normal and 1 mismatched give availableSkillStartIdx 2,
        // unavailableSkillStartIdx 5 and 6 rows.
        availableSkillStartIdx = userSkillList_sort_availabe.Count;
        unavailableSkillStartIdx = userSkillList_sort_availabe.Count + userSkillList_sort_unavailabe.Count;
        // The equipped list itself becomes the combined list, and the other two groups are
        // appended to it.
        userSkillList_sort = userSkillList_sort_availabe;
        userSkillList_sort.AddRange(userSkillList_sort_unavailabe);
        userSkillList_sort.AddRange(userSkillList_sort_ourdated);

		if(userSkillList_sort.Count > 0){
			//清除无技能的提示
			m_tip.text = string.Empty;
		}

		// Only the equipped rows, those with indexes below availableSkillStartIdx, are created
		// enabled.
		for (int i = 0; i < userSkillList_sort.Count; i ++) {
			//从排序后的前部份开始，前部份的为可用的
            bool enable = i < availableSkillStartIdx;
			
			//判断排序列表不可用的 探索类技能可以装备，只在说明上提示，不给装备.
			//赛事相关的
			//伤害类型不对的装备也不在强制出现提示，显示在灰列表中，说明中提示

			//被动，时间伸缩魔攻类的且伤害类型为[当前动物伤害类型]的在不可用列表中[过滤]       
			int unabledType = 0;
			// Mismatched rows get unabledType 1 when the plant's damage type is 2, and 2
			// otherwise.
			if( i >= unavailableSkillStartIdx){
				// 默认只能有两种情况
				unabledType = plantDamageType == 2 ? 1 : 2;
			}	

			GameObject item = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/PlantLayer/SelectPlantSkillItem", 
			                                                    listGrid.transform,
			                                                    Vector3.zero);
			
			item.GetComponent<SelectPlantSkillItem>().initPlantSkillItem(
				userSkillList_sort[i], 
				enable,
				unabledType,
				gameObject);
			
			item.GetComponent<CellIndex>().m_index = i;
		}
		// Unsorted, so Reposition keeps creation order, which is the grouped order.
		listGrid.sorted = false;

		listGrid.Reposition();

		GuideManager.getInstance().AddStep(guideCamera);
	}

	/// <summary>
	/// 技能点击更新装备状态
	/// </summary>
	/// <param name="item">点击的item</param>
	private void OnItemClicked(GameObject item){
		// Mix mode moves the highlight, then toggles the plant. A picked index is removed. A new
		// pick is refused if the item has an unavailable tip or six are already picked; otherwise
		// it is added.
		if(currentType == selectListType.PlantMix){
			//添加融合动物
			int index = item.GetComponent<CellIndex>().m_index;
			//添加更改后,行内置为选中，防止选中后下滚 添消除
			SelectPlantMixItem script = item.GetComponent<SelectPlantMixItem>();
			//修改大小框
			if(currentSelectItem != null && currentSelectItem != item){
				currentSelectItem.GetComponent<SelectPlantMixItem>().switchSelectEffect(false);
			}
			script.switchSelectEffect(true);
			//当前选中cell存引用
			currentSelectItem = item;

			
			//融合材料头像变化
			if(addedPlantIndexList.Contains(index)){
				//取消选中情况 按钮在列表上不显示禁止
				//头像list中删除该icon
				addedPlantIndexList.Remove(index);
				script.refreshItemForCheck(false);
			}else{
				//选中状态
				if(script.getUnavailableTip() != null){
					//装备列表中不可用的宠物
					Toast.showToast(script.getUnavailableTip(), ToastConfig.ToastShowLength.shortLen);
				}else if(addedPlantIndexList.Count >= 6){
					//最多六个
					Toast.showToast("一次融合最多只能选择6只宠物", ToastConfig.ToastShowLength.shortLen);
				}else{
					//可装备
                    addedPlantIndexList.Add(index);
					script.refreshItemForCheck(true);
				}
			}
			GuideManager.getInstance().AddStep(guideCamera);
		}else{
			//技能添加
			SelectPlantSkillItem skillItem = item.GetComponent<SelectPlantSkillItem>();
			//修改大小框
			if(currentSelectItem != null && currentSelectItem != item){
				currentSelectItem.GetComponent<SelectPlantSkillItem>().switchSelectEffect(false);
			}
			skillItem.switchSelectEffect(true);
			//当前选中cell存引用
			currentSelectItem = item;


			// Skill mode only moves the highlight; the choice is read in OnOk.
			GuideManager.getInstance().AddStep();
		}
	}

	#endregion

	#region 确认按钮
	/// <summary>
	/// 确定按钮
	/// </summary>
	private void OnOk(){
		// Mix mode passes the copied index list on, and ManagePlantMix keeps it as its own.
		if(currentType == selectListType.PlantMix){
			//退出该界面
			hideSelf();
			//根据指定的列表刷新融合条件列表和计算出的相关显示
			plantMixManager.refreshAddedPlant(addedPlantIndexList);
		}else{
			//技能栏选择技能
			//直接执行在动物详情面板，改变当前的技能，并刷新
			SkillInfo selectedSkillInfo = null;
			if(currentSelectItem != null){
				int index = currentSelectItem.GetComponent<CellIndex>().m_index;
				// Rows below availableSkillStartIdx, or no highlight, leave selectedSkillInfo
				// null. Rows in the mismatched group show their tip, end the guide and keep the
				// panel open. With starts 2 and 5, row 3 equips its skill and row 5 is refused.
				if(index >= availableSkillStartIdx){
					//在可用列表中了
					if(index >= unavailableSkillStartIdx){
						//不可用的技能
						Toast.showToast(currentSelectItem.GetComponent<SelectPlantSkillItem>().getUnavailableTip(), ToastConfig.ToastShowLength.shortLen);
						GuideManager.getInstance().EndGuid();
						return;
					}else{
						//可用列表
						selectedSkillInfo = userSkillList_sort[index].m_skillInfo;
					}
				}
			}
			//退出该层,[延时 显示改变丢失问题
			hideSelf();
			// The panel is hidden before the skill is equipped.
			plantDetailInfoManager.equipSkill(selectedSkillInfo);
		}
	}
	#endregion

	#region 取消按钮
	/// <summary>
	/// 取消并退出该界面
	/// </summary>
	private void OnCancel(){
		hideSelf();
	}
	#endregion

	#region 显示隐藏
	/// <summary>
	/// Opening resets the highlight and scrolls back to the first row.
	/// </summary>
	private void showSelf(){
		gameObject.SetActive(true);
		currentSelectItem = null;
		//Zenlevio-3151 每次打开 回到列表第一个
		dragPanel.ResetPositionByOrigiPosition();
	}
	private void hideSelf(){
		gameObject.SetActive(false);
	}
	#endregion
}
