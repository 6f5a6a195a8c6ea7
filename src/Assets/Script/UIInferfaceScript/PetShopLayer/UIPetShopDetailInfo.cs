/*
 * Fills a pet shop detail panel for one plant. Two SetInfo overloads write the name, family,
 * attack type, description and seven stat labels: one takes the stats from a PetProductInfo, the
 * other from a const_plant_max_value record. A third SetInfo puts the panel into a placeholder
 * state, with "???" and "?" in the labels and the family, type and description hidden. The plant
 * id stored by the first two overloads is what EvolutionDetailButtonClick later passes to the
 * evolution map it creates, so that handler always refers to the last plant set.
 */
using UnityEngine;

public class UIPetShopDetailInfo : MonoBehaviour {
	public UILabel m_attackTypeText;
	public UILabel m_familyText;
	public UISprite m_attackType;
	public UISprite m_family;
	public UILabel m_plantName;
	public UILabel m_attackValue;
	public UILabel m_attackTypeTitle;
	public UILabel m_hpValue;
	public UILabel m_physicalDefense;
	public UILabel m_physicalShove;
	public UILabel m_criticalStrikeRate;
	public UILabel m_magicDefense;
	public UILabel m_magicShove;
	public UILabel m_plantDesc;
	public UISprite m_titleBg;
	public UILabel m_noActivityTip;
	public UIButton m_evolutionButton;

	/// <summary>
	/// Set by the two stat-showing SetInfo overloads and read by EvolutionDetailButtonClick; it
	/// stays 0 until one of them runs, and the placeholder SetInfo leaves it unchanged.
	/// </summary>
	private int m_selectPetId;

	public UILabel m_Tip;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
	
	}
	
	/// <summary>
	/// Sets the info.
	/// </summary>
	/// <param name="family">Family.</param>
	/// <param name="attackType">Attack type.</param>
	/// <param name="plantName">Plant name.</param>
	/// <param name="plantId">Plant identifier.</param>
	public void SetInfo(int family, int attackType, string plantName, int plantId, int iconId, int attack_attibute,PetProductInfo petProdectuInfo)
	{
		// Re-enables the evolution button and hides both tips, undoing what the placeholder
		// SetInfo switched on.
		m_evolutionButton.gameObject.SetActive(true);
		m_Tip.gameObject.SetActive(false);
		m_selectPetId = plantId;
		m_noActivityTip.gameObject.SetActive (false);
		m_attackTypeText.text = CommonFunc.GetPlantAttackTypeTextByAttackType(attackType);
		m_familyText.text = CommonFunc.GetPlantFamilyTextByFamily (family);
		m_attackType.spriteName = CommonFunc.GetAttackTypeIcon (attackType);
		m_family.spriteName = CommonFunc.GetPlantFamilyIcon (family,0);
		m_plantName.text = plantName;
		// Must run after the name is assigned, because the background is scaled from the
		// m_plantName label's current content.
		m_titleBg.transform.localScale = CommonFunc.GetTitleBgLength (m_plantName, 18, 31);
		m_attackTypeTitle.text = CommonFunc.getPlantDamageTypeName (attack_attibute);
		// The description comes from local game data by id; if no plant is found, the label keeps
		// whatever text it showed before.
		cap_plant plant = PersistenceGameData.GetInstance ().GetPlantById (plantId);
		if (plant != null) {
			m_plantDesc.text = plant.plant_desc;
		}
		//若服务器没返回数据
		if(iconId != 0)
		{
			// An iconId of 0 selects the "?" placeholders below instead of these values.
			m_attackValue.text = string.Empty + petProdectuInfo.plantAttack;
			m_hpValue.text = string.Empty + petProdectuInfo.plantHp;
			// Probabilities are stored as fractions and shown as percentages, so 0.25 becomes
			// "25%"; the crit and magic parry lines do the same.
			m_physicalShove.text = string.Empty + petProdectuInfo.physicalParryProbability*100 + "%";
			m_criticalStrikeRate.text = string.Empty + petProdectuInfo.critProbability*100 + "%";
			m_physicalDefense.text = string.Empty + petProdectuInfo.plantPhysicalDefence;
			m_magicDefense.text = string.Empty + petProdectuInfo.plantMagicDefence;
			m_magicShove.text = string.Empty + petProdectuInfo.magicParryProbability*100 + "%";
		}
		else
		{
			m_attackValue.text = "?";
			m_hpValue.text = "?";
			m_physicalShove.text = "?";
			m_criticalStrikeRate.text = "?";
			m_physicalDefense.text = "?";
			m_magicDefense.text = "?";
			m_magicShove.text = "?";
		}

	}

	/// <summary>
	/// Sets the info.
	/// </summary>
	/// <param name="family">Family.</param>
	/// <param name="attackType">Attack type.</param>
	/// <param name="plantName">Plant name.</param>
	/// <param name="plantId">Plant identifier.</param>
	public void SetInfo(int family, int attackType, string plantName, int plantId, int iconId, int attack_attibute,const_plant_max_value value)
	{
		// Same steps as the overload above; only the stat source differs, with the values taken
		// from the const_plant_max_value record's max_ fields.
		m_evolutionButton.gameObject.SetActive(true);
		m_Tip.gameObject.SetActive(false);
		m_selectPetId = plantId;
		m_noActivityTip.gameObject.SetActive (false);
		m_attackTypeText.text = CommonFunc.GetPlantAttackTypeTextByAttackType(attackType);
		m_familyText.text = CommonFunc.GetPlantFamilyTextByFamily (family);
		m_attackType.spriteName = CommonFunc.GetAttackTypeIcon (attackType);
		m_family.spriteName = CommonFunc.GetPlantFamilyIcon (family,0);
		m_plantName.text = plantName;
		m_titleBg.transform.localScale = CommonFunc.GetTitleBgLength (m_plantName, 18, 31);
		m_attackTypeTitle.text = CommonFunc.getPlantDamageTypeName (attack_attibute);
		cap_plant plant = PersistenceGameData.GetInstance ().GetPlantById (plantId);
		if (plant != null) {
			m_plantDesc.text = plant.plant_desc;
		}
		//若服务器没返回数据
		if(iconId != 0)
		{
			// Again, iconId 0 falls through to the "?" placeholders, and the three probability
			// fields are multiplied by 100 and given a "%" suffix.
			m_attackValue.text = string.Empty + value.max_attact;
			m_hpValue.text = string.Empty + value.max_hp;
			m_physicalShove.text = string.Empty + value.max_physical_shove*100 + "%";
			m_criticalStrikeRate.text = string.Empty + value.max_critical_strikeRate*100 + "%";
			m_physicalDefense.text = string.Empty + value.max_physical_defense;
			m_magicDefense.text = string.Empty + value.max_magic_defense;
			m_magicShove.text = string.Empty + value.max_magic_shove*100 + "%";
		}
		else
		{
			m_attackValue.text = "?";
			m_hpValue.text = "?";
			m_physicalShove.text = "?";
			m_criticalStrikeRate.text = "?";
			m_physicalDefense.text = "?";
			m_magicDefense.text = "?";
			m_magicShove.text = "?";
		}
	}

	public void SetInfo(int noActivity)
	{
		// Placeholder state: the evolution button is hidden and both tips are shown, the reverse
		// of what the stat overloads do.
		m_evolutionButton.gameObject.SetActive (false);
		m_Tip.gameObject.SetActive (true);
		m_noActivityTip.gameObject.SetActive (true);
		// The stat overloads switch m_noActivityTip off but leave these four objects and the
		// description label in whatever active state they are in.
		m_attackTypeText.gameObject.SetActive (false);
		m_familyText.gameObject.SetActive (false);
		m_attackType.gameObject.SetActive (false);
		m_family.gameObject.SetActive (false);
		m_plantName.text = "???";
		// Rescaled after the name becomes "???" so the title background fits the placeholder text.
		m_titleBg.transform.localScale = CommonFunc.GetTitleBgLength (m_plantName, 18, 31);
		// Set to a fixed text here, whereas the stat overloads derive it from attack_attibute.
		m_attackTypeTitle.text = "物理攻击： ";
		m_plantDesc.gameObject.SetActive (false);
		//若服务器没返回数据
		m_attackValue.text = "?";
		m_hpValue.text = "?";
		m_physicalShove.text = "?";
		m_criticalStrikeRate.text = "?";
		m_physicalDefense.text = "?";
		m_magicDefense.text = "?";
		m_magicShove.text = "?";
	}

	/// <summary>
	/// Evolutions the detail button click.
	/// </summary>
	void EvolutionDetailButtonClick()
	{
		GameObject evoMap;
	
		// Instantiates the evolution map prefab at the origin with no parent, then initializes it
		// with the plant id kept from the last stat-showing SetInfo.
		evoMap = CommonFunc.CreateGameObjectByPath ("Prefab/MainMenuScene/PlantLayer/EvolutionMap",null, new Vector3(0,0,0));

		evoMap.GetComponent<ManageEvolutionMap> ().initEvolutionMap (m_selectPetId, 3f);
	}
}
