/*
 * Fills a plant summary header from a user_plant: the attack type icon and name, the family icon
 * chosen by family and advance count, the family name, and the plant name as the title, all
 * through CommonFunc helpers.
 */
using UnityEngine;

public class UIPlantEquipGemBasicPlantInfo : MonoBehaviour {

    public UISprite m_AttackTypeIcon;
    public UILabel m_AttackTypeName;
    public UISprite m_FamilyIcon;
    public UILabel m_FamilyName;
    public Title2 m_title;

    public void SetInfo(user_plant userPlant)
    {
        m_AttackTypeIcon.spriteName = CommonFunc.GetAttackTypeIcon(userPlant.plantDetail.attact_type);
        m_AttackTypeName.text = CommonFunc.GetPlantAttackTypeTextByAttackType(userPlant.plantDetail.attact_type);

        m_FamilyIcon.spriteName = CommonFunc.GetPlantFamilyIcon(userPlant.plantDetail.family, userPlant.GetAdvanceNum());
        m_FamilyName.text = CommonFunc.GetPlantFamilyTextByFamily(userPlant.plantDetail.family);

        m_title.SetTitle(userPlant.GetPlantName());
    }

    void Save(GameObject item)
    { }
}
