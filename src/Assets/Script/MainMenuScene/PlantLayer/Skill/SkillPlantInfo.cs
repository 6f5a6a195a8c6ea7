/*
 * Fills one plant's info panel: nickname and level labels, a family icon chosen from family plus
 * advance count, an attack-type icon, and the plant model loaded by plant id.
 */
using UnityEngine;

public class SkillPlantInfo : MonoBehaviour {
	public ManagePlantModel m_model;
	public UILabel m_nickName;
	public UISprite m_plantFamily;
	public UISprite m_plantAttact_Type;
	public UILabel m_plantLevel;

	public void SetInfo(string nickName, int family, int attackType, int level, int plantId, int advanceNum)
	{
		m_nickName.text = nickName;

		m_plantFamily.spriteName = CommonFunc.GetPlantFamilyIcon(family, advanceNum);

		m_plantAttact_Type.spriteName = CommonFunc.GetAttackTypeIcon(attackType);

		m_plantLevel.text = "LV." + level;

		m_model.initPlantModel(plantId);
	}
}
