/*
 * Computes a plant's combat stats by stacking bonuses onto its base PlantPropertyInfo values.
 * GetPartnersAddTotalAttribute does the core work: it gathers bonuses from property income,
 * learned skills, partner combos, inserted gems and advancement training into one
 * PartnersAddTotalAttribute. GetPlantTotalAttribute adds those bonuses to the base values as
 * numbers, while GetPlantTotalAtribute formats base and bonus side by side as display strings. The
 * private membership checks resolve each arrayed entry through SpriteHouseData and compare plant
 * ids. Callers reach the shared object through GetInstance, and both public totals call the bonus
 * method on that same instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds no per-plant state, only two display markers, so one shared object can serve every plant.
/// </summary>
public class PlantTotalAttribute{
	/// <summary>
	/// Created lazily by GetInstance; the public constructor still allows other instances, each
	/// with its own copy of the marker strings.
	/// </summary>
	private static PlantTotalAttribute m_Instance;
	/// <summary>
	/// Prefix written before each positive bonus value in the strings built by
	/// GetPlantTotalAtribute; the suffix on the next line closes it, so changing either changes
	/// every formatted stat.
	/// </summary>
	public string ATTRIBUTE_ADDED_COLOR_BEGIN = "[00ff00]+";
	public string ATTRIBUTE_ADDED_COLOR_END = "[-]";

	public PlantTotalAttribute(){

	}
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <returns>The instance.</returns>
	public static PlantTotalAttribute GetInstance()
	{
		// Created on the first call only; later calls return the same object.
		if (m_Instance == null)
		{
			m_Instance = new PlantTotalAttribute();
		}
		return m_Instance;
	}
	/// <summary>
	/// 获得植物总加成属性
	/// </summary>
	public PartnersAddTotalAttribute GetPlantTotalAttribute(user_plant userPlant,List<SkillInfo> skillList,List<PlayerArrayInfo> playerArrayInfo,PropertyIncomeValue currentPropertyIncome,ManageArrayAndProperty manageArrayAndProperty){
		// Bonuses are computed first so they can be added onto the base values below; a null
		// currentPropertyIncome makes the bonus step fall back to the user's stored property
		// income.
		PartnersAddTotalAttribute partnerAdd = GetInstance().GetPartnersAddTotalAttribute(userPlant,skillList,playerArrayInfo,currentPropertyIncome,manageArrayAndProperty);
		// A fresh object keeps the returned totals apart from the bonus object; fields not
		// assigned below keep their defaults.
		PartnersAddTotalAttribute partnerAdd2 = new PartnersAddTotalAttribute();
		PlantPropertyInfo info = userPlant.plantInfo.plantPropertyInfo;//植物原生属性
		partnerAdd2.hp_promote = info.plantHp + partnerAdd.hp_promote;
		// attack_attibute 2 takes the magic attack bonus and 1 the physical one, e.g. base attack
		// 200 with a magic bonus of 35 gives plant_attack 235. Any other value leaves plant_attack
		// at its default.
		if(userPlant.plantDetail.attack_attibute == 2){
			partnerAdd2.plant_attack = info.plantAttack + (int)partnerAdd.magic_attack_promote;
		}else if(userPlant.plantDetail.attack_attibute == 1){
			partnerAdd2.plant_attack = info.plantAttack + (int)partnerAdd.physical_attack_promote;
		}
		partnerAdd2.physical_defense_promote = info.plantPhysicalDefence + partnerAdd.physical_defense_promote;
		partnerAdd2.magic_defense_promote = info.plantMagicDefence + partnerAdd.magic_defense_promote;
		// Probabilities are fractions and are added without rounding, e.g. base 0.25 plus bonus
		// 0.5 gives 0.75, while the flat stats already arrive as whole numbers.
		partnerAdd2.crit_promote = info.critProbability + partnerAdd.crit_promote;
		partnerAdd2.physical_parry_promote = info.physicalParryProbability + partnerAdd.physical_parry_promote;
		partnerAdd2.magic_parry_promote = info.magicParryProbability + partnerAdd.magic_parry_promote;

		return partnerAdd2;
	}
	/// <summary>
	/// 获得植物总属性
	/// </summary>
	public PlantTotalAtributeInfo GetPlantTotalAtribute(user_plant userPlant,List<SkillInfo> skillList,List<PlayerArrayInfo> playerArrayInfo,PropertyIncomeValue currentPropertyIncome,ManageArrayAndProperty manageArrayAndProperty){
		PartnersAddTotalAttribute partnerAdd = GetInstance().GetPartnersAddTotalAttribute(userPlant,skillList,playerArrayInfo,currentPropertyIncome,manageArrayAndProperty);
		PlantTotalAtributeInfo info2 = new PlantTotalAtributeInfo();
		PlantPropertyInfo info = userPlant.plantInfo.plantPropertyInfo;//植物原生属性
		// Each stat shows the base alone unless its bonus exceeds Globe.FLOAT_ZERO; with base HP
		// 1000 and bonus 150 the string is "1000", the prefix, "150", then the suffix.
		if(partnerAdd.hp_promote > Globe.FLOAT_ZERO){
			info2.plantHP = info.plantHp.ToString() + ATTRIBUTE_ADDED_COLOR_BEGIN+partnerAdd.hp_promote+ATTRIBUTE_ADDED_COLOR_END;
		}else{
			info2.plantHP = info.plantHp.ToString();
		}
		if(userPlant.plantDetail.attack_attibute == 2){////魔法植物
			if(partnerAdd.magic_attack_promote > Globe.FLOAT_ZERO){
				info2.plantAttack = info.plantAttack.ToString()+ATTRIBUTE_ADDED_COLOR_BEGIN + partnerAdd.magic_attack_promote +ATTRIBUTE_ADDED_COLOR_END;
			}else{
				info2.plantAttack = info.plantAttack.ToString();
			}
		}else if(partnerAdd.physical_attack_promote > Globe.FLOAT_ZERO && userPlant.plantDetail.attack_attibute == 1){
			info2.plantAttack = info.plantAttack.ToString() + ATTRIBUTE_ADDED_COLOR_BEGIN + partnerAdd.physical_attack_promote + ATTRIBUTE_ADDED_COLOR_END;//物理植物
		}else{
			info2.plantAttack = info.plantAttack.ToString();
		}
		
		if(partnerAdd.physical_defense_promote > Globe.FLOAT_ZERO){
			info2.plantPhysicalDefence = info.plantPhysicalDefence.ToString()+ATTRIBUTE_ADDED_COLOR_BEGIN + partnerAdd.physical_defense_promote+ATTRIBUTE_ADDED_COLOR_END;
		}else{
			info2.plantPhysicalDefence = info.plantPhysicalDefence.ToString();
		}
		
		if(partnerAdd.magic_defense_promote > Globe.FLOAT_ZERO){
			info2.plantMagicDefence = info.plantMagicDefence.ToString() + ATTRIBUTE_ADDED_COLOR_BEGIN + partnerAdd.magic_defense_promote + ATTRIBUTE_ADDED_COLOR_END;	
		}else{
			info2.plantMagicDefence = info.plantMagicDefence.ToString();	
		}
		if(partnerAdd.crit_promote > Globe.FLOAT_ZERO){
			// Fractions are scaled by 100 for display, so base 0.25 with bonus 0.5 reads "25%"
			// followed by the marked "50%".
			info2.critProbability = info.critProbability * 100f + "%" + ATTRIBUTE_ADDED_COLOR_BEGIN + partnerAdd.crit_promote * 100f +"%"+ATTRIBUTE_ADDED_COLOR_END;
		}else{
			info2.critProbability = info.critProbability * 100f +"%";
		}
		if(partnerAdd.physical_parry_promote > Globe.FLOAT_ZERO){
			info2.physicalParryProbability = info.physicalParryProbability * 100f + "%" + ATTRIBUTE_ADDED_COLOR_BEGIN + partnerAdd.physical_parry_promote*100f +"%"+ ATTRIBUTE_ADDED_COLOR_END;
		}else {
			info2.physicalParryProbability = info.physicalParryProbability * 100f + "%";	
		}
		if(partnerAdd.magic_parry_promote > Globe.FLOAT_ZERO){
			info2.magicParryProbability = info.magicParryProbability * 100f + "%" + ATTRIBUTE_ADDED_COLOR_BEGIN + partnerAdd.magic_parry_promote * 100f + "%" + ATTRIBUTE_ADDED_COLOR_END;
		}else{
			info2.magicParryProbability = info.magicParryProbability * 100f +"%";	
		}
		return info2;
	}
	/// <summary>
	/// 获得植物伙伴加成总属性
	/// </summary>
	public PartnersAddTotalAttribute GetPartnersAddTotalAttribute(user_plant userPlant,List<SkillInfo> skillList,List<PlayerArrayInfo> playerArrayInfo,PropertyIncomeValue currentPropertyIncome,ManageArrayAndProperty manageArrayAndProperty)
	{
		// Accumulates five flat bonuses and three probability bonuses in this order: property
		// income, skills, partners, gems, then advancement. The flat ones are floored before
		// advancement and truncated at the end.
		PartnersAddTotalAttribute partnerAdd = new PartnersAddTotalAttribute();
		
		//植物来自财产的加成

		PropertyIncomeValue propertyIncome = currentPropertyIncome;
		// A null argument means the user's current property income from UserInstanceData is used
		// instead.
		if(propertyIncome == null){
			propertyIncome =  UserInstanceData.GetInstance().getPropertyIncomeValue();
		}
		
		// Property income applies when any arrayed plant has the same plantId, not necessarily
		// this exact player plant, and only the five flat stats receive it.
		if(IsInPlantArray(userPlant.plantInfo.plantId,playerArrayInfo)){
			partnerAdd.hp_promote += propertyIncome.hp;
			partnerAdd.magic_attack_promote += propertyIncome.magicAttack;
			partnerAdd.physical_attack_promote += propertyIncome.physicalAttack;
			partnerAdd.magic_defense_promote += propertyIncome.magicDefence;
			partnerAdd.physical_defense_promote += propertyIncome.physicalDefence;
		}

		
		//植物来自技能的加成
		if(skillList == null || skillList.Count < 1) {}
		else{
			// Flat multipliers start at 1 and are multiplied per skill, so skill effects compound;
			// the probability fields are summed instead.
			cap_const_skill_affect skillAffect = new cap_const_skill_affect();
			skillAffect.physical_attack = 1;
			skillAffect.magic_attack = 1;
			skillAffect.physical_defence = 1;
			skillAffect.magic_defence = 1;
			
			foreach(SkillInfo info in skillList)
			{
				// A skill with no affect entry for its id and level leaves the totals unchanged.
				cap_const_skill_affect currentSkillAffect = PersistenceGameData.GetInstance().getSkillAffect(info.skillId,info.skillLevel);
				if (currentSkillAffect == null){
				}
				else{
					// Example: skills with physical_attack 0.5 and 1.0 give a multiplier of 1 ×
					// 1.5 × 2 = 3.
					skillAffect.physical_attack *= (1+currentSkillAffect.physical_attack);
					skillAffect.magic_attack *= (1+currentSkillAffect.magic_attack);
					skillAffect.physical_defence *= (1+currentSkillAffect.physical_defence);
					skillAffect.magic_defence *= (1+currentSkillAffect.magic_defence);
					skillAffect.crit_probability += currentSkillAffect.crit_probability;
					skillAffect.physical_parry_probability += currentSkillAffect.physical_parry_probability;
					skillAffect.magic_parry_probability += currentSkillAffect.magic_parry_probability;	
				}		
			}
			
			// The bonus is the rounded-up boosted value minus the base, e.g. base attack 50 with
			// multiplier 3 gives ceil(150) − 50 = 100. Only the attack kind matching the plant
			// receives it.
			if(userPlant.plantDetail.attack_attibute == 2){//魔法植物
				partnerAdd.magic_attack_promote += (int)Mathf.Ceil(userPlant.plantInfo.plantPropertyInfo.plantAttack * ((float)skillAffect.magic_attack)) - userPlant.plantInfo.plantPropertyInfo.plantAttack;	
			}else{//物理植物
				partnerAdd.physical_attack_promote += (int)Mathf.Ceil(userPlant.plantInfo.plantPropertyInfo.plantAttack * ((float)skillAffect.physical_attack) - userPlant.plantInfo.plantPropertyInfo.plantAttack);
			}
			// Both defences use the same multiply-then-subtract rule whatever the plant's attack
			// kind.
			partnerAdd.physical_defense_promote += (int)Mathf.Ceil(userPlant.plantInfo.plantPropertyInfo.plantPhysicalDefence * ((float)skillAffect.physical_defence) - userPlant.plantInfo.plantPropertyInfo.plantPhysicalDefence);
			partnerAdd.magic_defense_promote += (int)Mathf.Ceil(userPlant.plantInfo.plantPropertyInfo.plantMagicDefence * ((float)skillAffect.magic_defence) - userPlant.plantInfo.plantPropertyInfo.plantMagicDefence);
			partnerAdd.crit_promote += (float)skillAffect.crit_probability;
			partnerAdd.physical_parry_promote += (float)skillAffect.physical_parry_probability;
			partnerAdd.magic_parry_promote += (float)skillAffect.magic_parry_probability;
		}
		
		//植物来自伙伴的加成
		if(userPlant.plantDetail.plant_process == userPlant.plantDetail.max_plant_process){//完全成长的植物才会有伙伴加成
			// Each partner entry is one combo whose bonus counts only if every nonzero plant id in
			// it is arrayed or held as property.
			List<cap_plant_partner_info> plantPartnerInfos = PersistenceGameData.GetInstance().GetPlantPartnerList(userPlant.plantInfo.plantId);
			if(plantPartnerInfos.Count > 0){
				foreach(cap_plant_partner_info partnerInfo in plantPartnerInfos){
					if(IsAllPartnerInPlantArray(partnerInfo,playerArrayInfo,manageArrayAndProperty)){
						// Flat partner bonuses are fractions of the base stat, e.g. hp_promote 0.1
						// on base HP 1000 adds 100; probability bonuses are added as given, and
						// every satisfied combo adds its own share.
						partnerAdd.hp_promote += (float)partnerInfo.hp_promote * userPlant.plantInfo.plantPropertyInfo.plantHp;
						partnerAdd.physical_attack_promote += (float)partnerInfo.physical_attack_promote * userPlant.plantInfo.plantPropertyInfo.plantAttack;
						partnerAdd.magic_attack_promote += (float)partnerInfo.magic_attack_promote * userPlant.plantInfo.plantPropertyInfo.plantAttack;
						partnerAdd.physical_defense_promote += (float)partnerInfo.physical_defense_promote * userPlant.plantInfo.plantPropertyInfo.plantPhysicalDefence;
						partnerAdd.magic_defense_promote += (float)partnerInfo.magic_defense_promote * userPlant.plantInfo.plantPropertyInfo.plantMagicDefence;
		
						partnerAdd.crit_promote += (float)partnerInfo.crit_promote;
						partnerAdd.magic_parry_promote += (float)partnerInfo.magic_parry_promote;
						partnerAdd.physical_parry_promote += (float)partnerInfo.physical_parry_promote;
					}
				}
			}
		}
		
		//植物宝石加成
		List<UserGemInfo> gemInfos = UICutGemDataManager.GetInstance().GetPlayerGemInfoListByPlayerPlantId(userPlant.plantInfo.playerPlantId);
		if(gemInfos.Count > 0){
			foreach(UserGemInfo gemInfo in gemInfos){
				cap_gemstone_property gemAdd = PersistenceGameData.GetInstance().GetGemAddedProperty(gemInfo.m_PlayerGemstoneDetailInfo.gemId,gemInfo.m_PlayerGemstoneDetailInfo.gemLevel);
				partnerAdd.hp_promote += (float)gemAdd.hp;
				// A gem's attack value is added to both the magic and physical attack bonus, and
				// its defense value to both defences.
				partnerAdd.magic_attack_promote += (float)gemAdd.attack; 
				partnerAdd.physical_defense_promote += (float)gemAdd.defense; 
				partnerAdd.physical_attack_promote += (float)gemAdd.attack; 
				partnerAdd.magic_defense_promote += (float)gemAdd.defense; 
				partnerAdd.crit_promote += (float)gemAdd.crit; 
				partnerAdd.magic_parry_promote += (float)gemAdd.magic_parry; 
				partnerAdd.physical_parry_promote += (float)gemAdd.physical_parry; 
			}
		}


		// Floors the five flat bonuses after gems, e.g. 12.7 becomes 12; the probability bonuses
		// keep their fractions.
		partnerAdd.hp_promote = Mathf.FloorToInt(partnerAdd.hp_promote);
		partnerAdd.magic_attack_promote = Mathf.FloorToInt(partnerAdd.magic_attack_promote);
		partnerAdd.physical_defense_promote = Mathf.FloorToInt(partnerAdd.physical_defense_promote);
		partnerAdd.physical_attack_promote =Mathf.FloorToInt(partnerAdd.physical_attack_promote);
		partnerAdd.magic_defense_promote = Mathf.FloorToInt(partnerAdd.magic_defense_promote);
		//植物强化培养加成
		List<PlayerPlantAdvanceInfo> advanceInfos = SpriteHouseData.GetInstance().getPlayerPlantAdvanceInfoList();
		foreach(PlayerPlantAdvanceInfo playerPlantAdvanceInfo in advanceInfos){
			if(playerPlantAdvanceInfo.playerPlantId == userPlant.plantInfo.playerPlantId){
				partnerAdd.hp_promote += playerPlantAdvanceInfo.additionProperty * userPlant.plantInfo.plantPropertyInfo.plantHp;
				partnerAdd.physical_attack_promote += playerPlantAdvanceInfo.additionProperty * userPlant.plantInfo.plantPropertyInfo.plantAttack;
				partnerAdd.magic_attack_promote += playerPlantAdvanceInfo.additionProperty * userPlant.plantInfo.plantPropertyInfo.plantAttack;
				partnerAdd.physical_defense_promote += playerPlantAdvanceInfo.additionProperty * userPlant.plantInfo.plantPropertyInfo.plantPhysicalDefence;
				partnerAdd.magic_defense_promote += playerPlantAdvanceInfo.additionProperty * userPlant.plantInfo.plantPropertyInfo.plantMagicDefence;
				// Because the loop stops at the first match, any later record for the same player
				// plant is ignored.
				break;	//同一株植物只有一次培养
			}	
		}
		// The int cast truncates toward zero, dropping any fraction that advancement introduced.
		partnerAdd.hp_promote = (int)partnerAdd.hp_promote;
		partnerAdd.physical_attack_promote = (int)partnerAdd.physical_attack_promote;
		partnerAdd.magic_attack_promote = (int)partnerAdd.magic_attack_promote;
		partnerAdd.physical_defense_promote = (int)partnerAdd.physical_defense_promote;
		partnerAdd.magic_defense_promote = (int)partnerAdd.magic_defense_promote;
		return partnerAdd;
	}
	/// <summary>
	/// 统计方舟和房间布阵中是否有该植物
	/// </summary>
	/// <returns>The in plant array.</returns>
	/// <param name="plantId">Plant identifier.</param>
	/// <param name="plantArrays">Plant arrays.</param>
	private bool IsInPlantArray(int plantId,List<PlayerArrayInfo> plantArrays){
		// Used only for the property income check; each entry is resolved to its user_plant,
		// unresolved entries are skipped, and the first match returns true.
		foreach(PlayerArrayInfo info in plantArrays){	
			user_plant userPlant = SpriteHouseData.GetInstance().GetUserPlantByPlayerPlantId(info.player_plant_id);
			if(userPlant != null){
				if(userPlant.plantInfo.plantId == plantId){
					return true;	
				}				
			}					
		}
		return false;
	}

	/// <summary>
	/// 统计方舟和房间布阵中是否有该植物
	/// </summary>
	/// <returns>The in plant array.</returns>
	/// <param name="plantId">Plant identifier.</param>
	/// <param name="plantArrays">Plant arrays.</param>
	private bool IsInPlantArray(int plantId,List<PlayerArrayInfo> plantArrays,ManageArrayAndProperty manageArrayAndProperty){
		// Checks the arrays first and then property holdings; a null list goes straight to the
		// property check.
		if(plantArrays != null){
			foreach(PlayerArrayInfo info in plantArrays){			
				user_plant userPlant = SpriteHouseData.GetInstance().GetUserPlantByPlayerPlantId(info.player_plant_id);
				if(userPlant != null && userPlant.plantInfo.plantId == plantId){
					return true;	
				}					
			}
		}
		// Without a ManageArrayAndProperty the stored user data decides property membership;
		// otherwise the caller's object decides.
		if(manageArrayAndProperty==null)
		{
			if(UserInstanceData.GetInstance().plantInProperty(plantId)){
				return true;
			}
		}
		else
		{
			if(manageArrayAndProperty.plantInProperty(plantId)){
				return true;
			}
		}

		return false;
	}
	
	/// <summary>
	/// 统计方舟和房间布阵中是否有该植物伙伴的获取
	/// </summary>
	/// <returns><c>true</c>, if all partner in plant array was ised, <c>false</c> otherwise.</returns>
	/// <param name="partnerInfo">Partner info.</param>
	/// <param name="plantArrays">Plant arrays.</param>
	private bool IsAllPartnerInPlantArray(cap_plant_partner_info partnerInfo,List<PlayerArrayInfo> plantArrays,ManageArrayAndProperty manageArrayAndProperty){
		// A zero id marks an unused slot and is skipped, while every nonzero slot must be found;
		// the first missing id returns false, and an entry whose slots are all zero returns true.
		if(partnerInfo.plant_id != 0){
			if(!IsInPlantArray(partnerInfo.plant_id,plantArrays,manageArrayAndProperty)){
				return false;	
			}
		}
		
		if(partnerInfo.partner_plant_id_1 != 0){
			if(!IsInPlantArray(partnerInfo.partner_plant_id_1,plantArrays,manageArrayAndProperty)){
				return false;	
			}			
		}
		if(partnerInfo.partner_plant_id_2 != 0){
			if(!IsInPlantArray(partnerInfo.partner_plant_id_2,plantArrays,manageArrayAndProperty)){
				return false;	
			}			
		}
		if(partnerInfo.partner_plant_id_3 != 0){
			if(!IsInPlantArray(partnerInfo.partner_plant_id_3,plantArrays,manageArrayAndProperty)){
				return false;	
			}			
		}
		if(partnerInfo.partner_plant_id_4 != 0){
			if(!IsInPlantArray(partnerInfo.partner_plant_id_4,plantArrays,manageArrayAndProperty)){
				return false;	
			}			
		}
		if(partnerInfo.partner_plant_id_5 != 0){
			if(!IsInPlantArray(partnerInfo.partner_plant_id_5,plantArrays,manageArrayAndProperty)){
				return false;	
			}			
		}
		if(partnerInfo.partner_plant_id_6 != 0){
			if(!IsInPlantArray(partnerInfo.partner_plant_id_6,plantArrays,manageArrayAndProperty)){
				return false;	
			}			
		}
		return true;
	}
	
}
