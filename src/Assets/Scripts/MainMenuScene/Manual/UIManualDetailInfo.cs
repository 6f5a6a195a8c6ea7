/*
 * Fills a partner's detail panel from ids. Attack type and family text and icons come from
 * CommonFunc. The description comes from the plant table when there is a record. The stat labels
 * come from the per-plant maximum table, but only when iconId is non-zero. Otherwise every stat
 * shows "?". The plantProgress and maxPlantProgress inputs aren't read.
 */
using UnityEngine;

public class UIManualDetailInfo : MonoBehaviour {
	public UILabel m_attackTypeText;		//攻击类型
	public UILabel m_familyText;			//门派
	public UISprite m_attackType;		//攻击类型icon
	public UISprite m_family;			//门派Icon
	public UILabel m_plantName;			//伙伴名称
	public UILabel m_attackValue;		//攻击
	public UILabel m_attackTypeTitle;		//攻击类型
	public UILabel m_hpValue;			//生命
	public UILabel m_physicalDefense;	//物防
	public UILabel m_physicalShove;		//破军
	public UILabel m_criticalStrikeRate;//暴击率
	public UILabel m_magicDefense;		//术防
	public UILabel m_magicShove;		//破法
	public UILabel m_plantDesc;			//描述
	public UISprite m_titleBg;			//标题背景

	// Use this for initialization
	void Start () {
	}
	
	public void SetInfo(int family, int attackType, string plantName, int plantId, int iconId, int plantProgress, int maxPlantProgress, int attack_attibute)
	{
		m_attackTypeText.text = CommonFunc.GetPlantAttackTypeTextByAttackType(attackType);
		m_familyText.text = CommonFunc.GetPlantFamilyTextByFamily(family);

		m_attackType.spriteName = CommonFunc.GetAttackTypeIcon(attackType);
		m_family.spriteName = CommonFunc.GetPlantFamilyIcon(family,0);
		m_plantName.text = plantName;
		// The title background is scaled from the name label's size, so the name must be set
		// first.
		m_titleBg.gameObject.transform.localScale = CommonFunc.GetTitleBgLength(m_plantName, 18, 31);
		m_attackTypeTitle.text = CommonFunc.getPlantDamageTypeName(attack_attibute);

        cap_plant plantInfo = PersistenceGameData.GetInstance().GetPlantById(plantId);
        // If there is no record, the description keeps whatever text it held before.
        if (plantInfo != null)
        {
            m_plantDesc.text = plantInfo.plant_desc;
        }
            

		if (iconId != 0) {		// 此伙伴已经初遇		
			const_plant_max_value constPlantMaxValue = PersistenceGameData.GetInstance().getPlantMaxValueById(plantId);
			// These are the table's maximum values for this plant, not a particular owned
			// partner's stats.
			m_attackValue.text = "" + constPlantMaxValue.max_attact;
			m_hpValue.text = "" + constPlantMaxValue.max_hp;
			// Ratios are multiplied by 100 as doubles and given a percent sign: for example, 0.5
			// shows as "50%".
			m_physicalShove.text = "" + (constPlantMaxValue.max_physical_shove * (double)100) + "%";
			m_criticalStrikeRate.text = "" + (constPlantMaxValue.max_critical_strikeRate * (double)100) + "%";
			m_physicalDefense.text = "" + constPlantMaxValue.max_physical_defense;
			m_magicDefense.text = "" + constPlantMaxValue.max_magic_defense;
			m_magicShove.text = "" + (constPlantMaxValue.max_magic_shove * (double)100) + "%";
		} else {
			m_attackValue.text = "?";
			m_hpValue.text = "?";
			m_physicalShove.text = "?";
			m_criticalStrikeRate.text = "?";
			m_physicalDefense.text = "?";
			m_magicDefense.text = "?";
			m_magicShove.text = "?";
		}

	}
}
