/*
 * Shows the stats panel for one plant. The panel starts hidden, and InitPlantInfo hides it again
 * for a null plant. Otherwise it shows the panel and fills name, family, attack type, stars,
 * damage type and combat numbers. The numbers come from PlantTotalAttribute, which is given the
 * plant, its current skills, the team array, the property income from the manager's property part
 * and the manager itself. They are shown as the strings it returns.
 */
using UnityEngine;

using System.Collections.Generic;

public class TeamPlantInfoManager : MonoBehaviour
{
    public UILabel plantName;
    //宠物家族
    public UISprite familyIcon;
    public UILabel familyName;
    //攻击类型
    public UISprite attackTypeIcon;
    public UILabel attackTypeName;

    public UILabel hp;

    //伤害类型名称(目前只为了法攻)
    public UILabel damageTypeName;

    //攻击
    public UILabel attack;

    //暴击率
    public UILabel crit;

    //物防
    public UILabel defense;

    //物招架
    public UILabel parry;

    //法防
    public UILabel magic_defense;

    //法术招架
    public UILabel magic_parry;

    public Transform starParent;
    /// <summary>
    /// Tracks the active state so that SetActive(true) runs only when the panel was hidden.
    /// </summary>
    bool isVisible;

    void Awake()
    {
        gameObject.SetActive(false);
        isVisible = false;
    }

    public void InitPlantInfo(user_plant plantInfo, List<PlayerArrayInfo> plantArray, ManageArrayAndProperty manageArrayAndProperty)
    {
        if (plantInfo == null)
        {
            gameObject.SetActive(false);
            isVisible = false;
        }
        else
        {
            if (!isVisible)
            {
                gameObject.SetActive(true);
                isVisible = true;
            }
            plantName.text = plantInfo.GetPlantName();

            // The family icon depends on the advance count as well as on the family.
            familyIcon.spriteName = CommonFunc.GetPlantFamilyIcon(plantInfo.plantDetail.family, plantInfo.GetAdvanceNum());
            familyName.text = CommonFunc.GetPlantFamilyTextByFamily(plantInfo.plantDetail.family);

            attackTypeIcon.spriteName = CommonFunc.GetAttackTypeIcon(plantInfo.plantDetail.attact_type);
            attackTypeName.text = CommonFunc.GetPlantAttackTypeTextByAttackType(plantInfo.plantDetail.attact_type);

            // Stars are drawn under starParent at its local origin.
            PlantStarManager.GetInstance().ShowPlantStar(plantInfo.plantDetail, starParent, Vector3.zero);
            damageTypeName.text = CommonFunc.getPlantDamageTypeShortName(plantInfo.plantDetail.attack_attibute);

            PlantTotalAtributeInfo info = PlantTotalAttribute.GetInstance().GetPlantTotalAtribute(plantInfo, plantInfo.plantInfo.currentSkillInfoList, plantArray, manageArrayAndProperty.m_managePlantProperty.currentPropertyIncome(), manageArrayAndProperty);

            hp.text = info.plantHP;
            attack.text = info.plantAttack;
            defense.text = info.plantPhysicalDefence;
            magic_defense.text = info.plantMagicDefence;
            crit.text = info.critProbability;
            parry.text = info.physicalParryProbability;
			magic_parry.text = info.magicParryProbability;
        }
    }
}
