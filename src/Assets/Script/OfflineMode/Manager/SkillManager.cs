/*
 * Lazy singleton that turns a skill's study and affect data, together with the player's balances,
 * level and materials, into UI text and yes/no answers for studying or upgrading. Learned state
 * comes from StudySkillData, per-skill study and affect data from SkillCache, and balances and
 * level from UserData. GetStudyOrUpdateSkillLackInfo and GetStudyOrUpdateSkillLackMaterialInfo
 * work as a pair: the first sets m_lackMaterial, which the caller reads before asking the second
 * for a top-up price. Returned strings carry NGUI colour tags such as [ffe63c], closed by [-].
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillManager
{
    private static SkillManager m_instance;

	/// <summary>
	/// Tells whether the last shortfall found by GetStudyOrUpdateSkillLackInfo can be bought. It is
	/// written only on that method's shortfall paths and keeps its old value when the method
	/// returns empty.
	/// </summary>
	public bool m_lackMaterial;
	public SkillManager()
	{
	}

	/// <summary>
	/// Created on first call and shared after that.
	/// </summary>
	public static SkillManager getInstance()
	{
		if(m_instance == null)
		{
			m_instance = new SkillManager();
		}
		return m_instance;
	}

	/// <summary>
	/// Returns the not-learned text, or the current level; for example, level 3 yields LV.3
	/// followed by a space.
	/// </summary>
	public string GetSkillLeveDescription(cap_plant_skill plantSkill)
	{
		int skillId = plantSkill.skill_id;

		//技能当前阶数
		StudyedSkillDetailInfo studyedSkillInfo = StudySkillData.getInstance().GetStudyedSkillInfoBySkillId(skillId);
		if(studyedSkillInfo == null)
		{
			return "该技能未学习过";
		}
		
		string level = "技能当前等级：[ffe63c]LV." + studyedSkillInfo.m_skillInfo.skillLevel + " ";

		return level;
	}

	/// <summary>
	/// Empty for an unlearned skill; otherwise the current-level affect description from
	/// SkillCache.
	/// </summary>
	public string GetSkillDescriptionBySkillId(int skillId)
	{
		StudyedSkillDetailInfo studyedSkillInfo = StudySkillData.getInstance().GetStudyedSkillInfoBySkillId(skillId);
		if(studyedSkillInfo == null)
		{
			return string.Empty;
		}
		else
		{
			cap_const_skill_affect plantSkillAffect = SkillCache.getInstance().GetSkillCacheContent(skillId).plantSkillAffect;

			return plantSkillAffect.skill_desc;
		}
	}

	/// <summary>
	/// For a learned skill this gives the next level's number, or the none text when SkillCache has
	/// no next-level affect. For an unlearned skill it always gives LV.1, the level that studying
	/// grants in AddSkillLevel.
	/// </summary>
	public string GetSkillNextLevelDescription(cap_plant_skill plantSkill)
	{
		int skillId = plantSkill.skill_id;

		//下一级别效果
		string descriptionTitle = "[08dea7]下一个技能等级[-]：";

		StudyedSkillDetailInfo studyedSkillInfo = StudySkillData.getInstance().GetStudyedSkillInfoBySkillId(skillId);
		if(studyedSkillInfo != null)
		{
			cap_const_skill_affect nextlevelSkillInfo = SkillCache.getInstance().GetSkillCacheContent(skillId).plantNextSkillLevelAffect;

			if(nextlevelSkillInfo == null)
			{
				descriptionTitle += "无";
			}
			else
			{
				descriptionTitle +=  "[ffe63c]LV." + nextlevelSkillInfo.skill_level + "[-]";
			}
			
		}
		else
		{
			descriptionTitle +=  "[ffe63c]LV.1[-]";
		}

		return descriptionTitle;
	}

	/// <summary>
	/// For an unlearned skill the current-level affect is described, since studying starts at level
	/// 1. A missing affect gives the max-level text in both branches.
	/// </summary>
	public string GetSkillNextLevelDescriptionBySkillId(int skillId)
	{
		StudyedSkillDetailInfo studyedSkillInfo = StudySkillData.getInstance().GetStudyedSkillInfoBySkillId(skillId);
		if(studyedSkillInfo != null)
		{
			cap_const_skill_affect nextlevelSkillInfo = SkillCache.getInstance().GetSkillCacheContent(skillId).plantNextSkillLevelAffect;
			
			if(nextlevelSkillInfo == null)
			{
				return "该技能已达最高等级";
			}
			else
			{
				return nextlevelSkillInfo.skill_desc;
			}
		}
		else
		{
			cap_const_skill_affect nextlevelSkillInfo = SkillCache.getInstance().GetSkillCacheContent(skillId).plantSkillAffect;
			if(nextlevelSkillInfo == null)
			{
				return "该技能已达最高等级";
			}
			else
			{
				return nextlevelSkillInfo.skill_desc;
			}
		}
	}

	public List<cap_plant_skill> GetPlantSkillList(int family)
	{
		List<cap_plant_skill> plantSkillList = PersistenceGameData.GetInstance().getPlantSkillByFamily(family);

		return plantSkillList;
	}

	/// <summary>
	/// Types 1 to 4 get their own labels; any other value, including 0, falls back to the generic
	/// attack label.
	/// </summary>
	public string GetSkillDamageType(cap_plant_skill plantSkill)
	{
		string typeString = "[f4d501]技能类型：";
		
		if(plantSkill.skill_damage_type == 1)
		{
			return typeString + "物理[-]";
		}
		else if(plantSkill.skill_damage_type == 2)
		{
			return typeString + "魔法[-]";
		}
		else if(plantSkill.skill_damage_type == 3)
		{
			return typeString + "固定[-]";
		}
		else if(plantSkill.skill_damage_type == 4)
		{
			return typeString + "辅助[-]";
		}
		else
		{
			return typeString + "攻击[-]";
		}
	}

	/// <summary>
	/// Builds the next-level cost list with one line per nonzero requirement (level, diamonds,
	/// coins, material). Each value is green ([00ff6c]) when met and red ([ff0000]) when not, and
	/// the result is empty when there is no study row. Example: a money_cost of 1000 with 800 coins
	/// gives a red x1000 line.
	/// </summary>
	public string GetSkillConsume(cap_plant_skill plantSkill)
	{
		int skillId = plantSkill.skill_id;

		string consumeString = "升级到下一级别所需：\n  ";
 
		cap_plant_skill_study plantSkillStudy = SkillCache.getInstance().GetSkillCacheContent(skillId).plantSkillStudy;
		if(plantSkillStudy == null)
		{
			consumeString = string.Empty;
		}
		else
		{
			int playerLevel = UserData.GetInstance().GetPlayerInfo().level;

			//玩家等级
			if(plantSkillStudy.study_player_min_level != 0)
			{
				if(playerLevel >= plantSkillStudy.study_player_min_level)
				{
					consumeString += "[f4d501]玩家等级[-] [00ff6c]" + plantSkillStudy.study_player_min_level + "[-]\n  ";
				}
				else
				{
					consumeString += "[f4d501]玩家等级[-] [ff0000]" + plantSkillStudy.study_player_min_level + "[-]\n  ";
				}
			}
			
			//钻石
			if(plantSkillStudy.diamond_cost != 0)
			{
				uint diamond = UserData.GetInstance().GetPlayerInfo().diamond;
				if(diamond >= plantSkillStudy.diamond_cost)
				{
					consumeString += "[f4d501]钻石[-] [00ff6c]x" + plantSkillStudy.diamond_cost + "[-]\n  ";
				}
				else
				{
					consumeString += "[f4d501]钻石[-] [ff0000]x" + plantSkillStudy.diamond_cost + "[-]\n  ";
				}
			}
			
			//金币
			if(plantSkillStudy.money_cost != 0)
			{
				uint money = UserData.GetInstance().GetPlayerInfo().billingMoney;
				if(money >= plantSkillStudy.money_cost)
				{
					consumeString += "[f4d501]金币[-] [00ff6c]x" + plantSkillStudy.money_cost + "[-]\n  ";
				}
				else
				{
					consumeString += "[f4d501]金币[-] [ff0000]x" + plantSkillStudy.money_cost + "[-]\n  ";
				}
			}
			
			//材料
			if(plantSkillStudy.material_id != 0)
			{
				user_material userMaterial = WarehouseMaterialData.GetInstance().GetMaterialInfoByMaterialId(plantSkillStudy.material_id);
				// A material the player does not hold is always red, and its name comes from the
				// static material table.
				if(userMaterial == null)
				{
					cap_material item = PersistenceGameData.GetInstance().GetMaterialById(plantSkillStudy.material_id);
					consumeString += "[f4d501]" + item.material_name + "[-] [ff0000]x" + plantSkillStudy.material_num + "[-]";
				}
				else
				{
					if(userMaterial.materialInfo.materialNum >= plantSkillStudy.material_num)
					{
						consumeString += "[f4d501]" + userMaterial.materialDetail.material_name + "[-] [00ff6c]x" + plantSkillStudy.material_num + "[-]";
					}
					else
					{
						consumeString += "[f4d501]" + userMaterial.materialDetail.material_name + "[-] [ff0000]x" + plantSkillStudy.material_num + "[-]";
					}
				}
			}
		}
		
		return consumeString;
	}

	/// <summary>
	/// A skill counts as learned when StudySkillData holds an entry for its id.
	/// </summary>
	public bool IsSkillStudyed(int skillId)
	{
		StudyedSkillDetailInfo studyedSkillInfo = StudySkillData.getInstance().GetStudyedSkillInfoBySkillId(skillId);
		if(studyedSkillInfo == null)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// 材料不足时需要扣除支付货币数量
	/// </summary>
	/// <returns>The study or update skill lack info by material.</returns>
	/// <param name="skillId">Skill identifier.</param>
	public LackMaterialInfo GetStudyOrUpdateSkillLackMaterialInfo(int skillId)
	{
		LackMaterialInfo lackInfo = new LackMaterialInfo();
		lackInfo.tip = string.Empty;

		if(GuideManager.getInstance().IsGuidingState())
		{
			return lackInfo;
		}

		cap_plant_skill_study plantSkillStudy = SkillCache.getInstance().GetSkillCacheContent(skillId).plantSkillStudy;
		if(plantSkillStudy == null)
		{
			Debug.Log("Skill Study or Update Error Error SkillId is " + skillId);
			return lackInfo;
		}
		
		//材料
		if(plantSkillStudy.material_id != 0)
		{
			user_material userMaterial = WarehouseMaterialData.GetInstance().GetMaterialInfoByMaterialId(plantSkillStudy.material_id);
			if(userMaterial == null || userMaterial.materialInfo.materialNum < plantSkillStudy.material_num)
			{
				string name = string.Empty;

				cap_material item = PersistenceGameData.GetInstance().GetMaterialById(plantSkillStudy.material_id);
				name = item.material_name;
				
				string typeString = string.Empty;

				// Pay types other than 1 and 2 leave the currency word empty.
				if(item.material_pay_type == 1)
				{
					typeString = "金币";
				}
				else if(item.material_pay_type == 2)
				{
					typeString = "钻石";
				}

				// The shortfall is the whole requirement if none is held. Example: needing 10,
				// holding 4, with a pay num of 100 per unit, gives lackNum 6, a price of 600 and
				// the material's pay type.
				int lackNum = 0;
				if(userMaterial == null)
				{
					lackNum = plantSkillStudy.material_num;
				}
				else
				{
					lackNum = plantSkillStudy.material_num - userMaterial.materialInfo.materialNum;
				}

				string tip = "技能材料不足，你愿意花费[11E700]" + lackNum * item.material_pay_num + "[-]" + typeString + "购买[11E700]" + lackNum + "[-]个(" + name + ")";
				lackInfo.lackNum = lackNum * item.material_pay_num;
				lackInfo.payType = item.material_pay_type;
				lackInfo.tip = tip;
				return lackInfo;
			}
		}

		return lackInfo;
	}

	/// <summary>
	/// Checks coins, diamonds, player level and then material, in that order, and returns the tip
	/// for the first shortfall, or empty if there is none. While guiding it returns empty at once
	/// so the guided step goes through, and it also returns empty when there is no study row.
	/// </summary>
	public string GetStudyOrUpdateSkillLackInfo(int skillId)
	{
		if(GuideManager.getInstance().IsGuidingState())
		{
			return string.Empty;
		}

		
		cap_plant_skill_study plantSkillStudy = SkillCache.getInstance().GetSkillCacheContent(skillId).plantSkillStudy;
		if(plantSkillStudy == null)
		{
			Debug.Log("Skill Study or Update Error Error SkillId is " + skillId);
			return string.Empty;
		}

		//金币
		if(plantSkillStudy.money_cost != 0)
		{
			uint money = UserData.GetInstance().GetPlayerInfo().billingMoney;
			
			if(money < plantSkillStudy.money_cost)
			{
				string tip = "您的" + StringInfo.getString(StringInfo.STR_COIN) + "不足";
				m_lackMaterial = false;
				return tip;
			}
		}

		//钻石
		if(plantSkillStudy.diamond_cost != 0)
		{
			uint diamond = UserData.GetInstance().GetPlayerInfo().diamond;
			
			if(diamond < plantSkillStudy.diamond_cost)
			{
				string tip = "您的" + StringInfo.getString(StringInfo.STR_DIAMOND) + "不足";
				m_lackMaterial = false;
				return tip;
			}
		}
		
		  //玩家等级
		int playerLevel = UserData.GetInstance().GetPlayerInfo().level;
		if (playerLevel < plantSkillStudy.study_player_min_level)
		{
			string s = "您的" + StringInfo.getString(StringInfo.GOLD_OPEN_FRIENDS_LEVEL_LIMIT_1) + "不足";
            m_lackMaterial = false;
            return s;
        }
		
		//材料
		if(plantSkillStudy.material_id != 0)
		{
			user_material userMaterial = WarehouseMaterialData.GetInstance().GetMaterialInfoByMaterialId(plantSkillStudy.material_id);
			if(userMaterial == null || userMaterial.materialInfo.materialNum < plantSkillStudy.material_num)
			{
				string name = string.Empty;
				int pay     = 0;

				if(userMaterial == null)	
				{
					cap_material item = PersistenceGameData.GetInstance().GetMaterialById(plantSkillStudy.material_id);
					name = item.material_name;
					pay  = item.material_pay_num;
				}
				else
				{
					name = userMaterial.materialDetail.material_name;
					pay  = userMaterial.materialDetail.material_pay_num;
				}

				string tip = "您的" + name + "不足";
				// A material with a pay num of 0 can't be bought, so only a nonzero pay num marks
				// the shortfall as buyable.
				if(pay == 0)
				{
					m_lackMaterial = false;
				}
				else
				{
					m_lackMaterial = true;
				}

				return tip;
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// False when there is no study row or the player's level is below the minimum; costs are not
	/// checked here.
	/// </summary>
	public bool IsCanSkillStudyOrUpgrade(int skillId)
	{
		cap_plant_skill_study plantSkillStudy = SkillCache.getInstance().GetSkillCacheContent(skillId).plantSkillStudy;
		if(plantSkillStudy == null)
		{
			return false;
		}

		int playerLevel = UserData.GetInstance().GetPlayerInfo().level;
		if(playerLevel < plantSkillStudy.study_player_min_level)
		{
			return false;
		}

		return true;
	}
}
