/*
 * Shows one partner combination: its name and description, up to six partner plant names, and an
 * active or inactive status. Each name is green when the plant is present and grey otherwise. A
 * plant counts as present if either of two overloaded checks passes, and each check falls back to
 * global player data when its manager is null. The status is active only when the main plant and
 * every nonzero partner pass and isMaxLevel is true.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITeamPartnersItem : MonoBehaviour {

	public UILabel m_PartnersName;
	public Transform m_plantNameList;
	public UILabel m_status;
	
	//manageArrayAndProperty maybe is null
	private bool IsPlantShowGreen(ManagePlantArrayEx managerPlantArrayEx,int plantId){
		if (managerPlantArrayEx == null) {
			if(SpriteHouseData.GetInstance().IsPlantExist(plantId)){
				return true;
			}
			return false;
		}
		List<PlayerArrayInfo> plantArrayInfo = managerPlantArrayEx.getPlantArrayInfo();
		foreach (PlayerArrayInfo item in plantArrayInfo)
		{
			user_plant plant = SpriteHouseData.GetInstance().GetUserPlantByPlayerPlantId(item.player_plant_id);
			
			if(plant.plantInfo.plantId==plantId){
				return true;
			}
		}
		
		return false;
	}
	/// <summary>
	/// Checks property membership through the given manager, or through the global user data when
	/// the manager is null.
	/// </summary>
	private bool IsPlantShowGreen(ManageArrayAndProperty manageArrayAndProperty,int plantId){
		if (manageArrayAndProperty == null) {
			return UserInstanceData.GetInstance().plantInProperty(plantId);
		}
		return manageArrayAndProperty.plantInProperty(plantId);
	}

	public void SetInfo(bool isMaxLevel, cap_plant_partner_info info,ManagePlantArrayEx managerPlantArrayEx,ManageArrayAndProperty manageArrayAndProperty){

		bool isActive = true;
		m_PartnersName.text = info.partner_name+"     "+info.partner_desc;

		// The main plant is not drawn in the name list; its check can only clear isActive.
		if (IsPlantShowGreen(managerPlantArrayEx, info.plant_id) || IsPlantShowGreen(manageArrayAndProperty, info.plant_id)) {
		}else{

			isActive = false;
		}

		// Slots 1 to 6 map to children 0 to 5 of the name list, so that transform needs at least
		// six children, each with a UILabel, a BoxCollider and a UIPartnerNameClickItem. A zero id
		// marks an empty slot: its collider is disabled so it can't be clicked, and the slot does
		// not affect isActive.
		if(info.partner_plant_id_1!=0){
			cap_plant plant = PersistenceGameData.GetInstance ().GetPlantById (info.partner_plant_id_1);
			
			// Grey (200,200,200) means the plant is not present and also clears isActive; green
			// (0,255,0) means it is present.
			Color32 col =  new Color32 (200, 200, 200, 255);
			if (IsPlantShowGreen(managerPlantArrayEx, info.partner_plant_id_1) || IsPlantShowGreen(manageArrayAndProperty, info.partner_plant_id_1)) { 	
				col =  new Color32 (0, 255, 0, 255);
			}else{
				isActive = false;
			}
			m_plantNameList.GetChild (0).GetComponent<UILabel> ().color = col;
			m_plantNameList.GetChild (0).GetComponent<UILabel> ().text = plant.plant_name;
			// UIPartnerNameClick reads this id when opening the evolution map for this plant.
			m_plantNameList.GetChild (0).GetComponent<UIPartnerNameClickItem>().m_plantId = info.partner_plant_id_1;


		}else{
			// Only the collider is changed here; the label keeps whatever text and colour it
			// already has.
			m_plantNameList.GetChild (0).GetComponent<BoxCollider>().enabled = false;
		}
		
		
		// Same steps as slot 1, applied to the second child.
		if(info.partner_plant_id_2!=0){
			Color32 col =  new Color32 (200, 200, 200, 255);
			if (IsPlantShowGreen(managerPlantArrayEx, info.partner_plant_id_2) || IsPlantShowGreen(manageArrayAndProperty, info.partner_plant_id_2)) { 	
				col =  new Color32 (0, 255, 0, 255);
			}else{
				isActive = false;
			}
			
			cap_plant plant = PersistenceGameData.GetInstance ().GetPlantById (info.partner_plant_id_2);
			m_plantNameList.GetChild (1).GetComponent<UILabel> ().text = plant.plant_name;
			m_plantNameList.GetChild (1).GetComponent<UILabel> ().color = col;
			m_plantNameList.GetChild (1).GetComponent<UIPartnerNameClickItem>().m_plantId = info.partner_plant_id_2;			
			
		}else{
			m_plantNameList.GetChild (1).GetComponent<BoxCollider>().enabled = false;
		}
		
		
		// Slots 3 to 6 repeat this pattern on children 2 to 5.
		if(info.partner_plant_id_3!=0){
			Color32 col =  new Color32 (200, 200, 200, 255);
			if (IsPlantShowGreen(managerPlantArrayEx, info.partner_plant_id_3) || IsPlantShowGreen(manageArrayAndProperty, info.partner_plant_id_3)) { 	
				col =  new Color32 (0, 255, 0, 255);
			}else{
				isActive = false;
			}
			
			
			cap_plant plant = PersistenceGameData.GetInstance ().GetPlantById (info.partner_plant_id_3);
			m_plantNameList.GetChild (2).GetComponent<UILabel> ().text = plant.plant_name;
			m_plantNameList.GetChild (2).GetComponent<UILabel> ().color = col;
			m_plantNameList.GetChild (2).GetComponent<UIPartnerNameClickItem>().m_plantId = info.partner_plant_id_3;


		}else{
			m_plantNameList.GetChild (2).GetComponent<BoxCollider>().enabled = false;
		}
		
		
		if(info.partner_plant_id_4!=0){
			Color32 col =  new Color32 (200, 200, 200, 255);
			if (IsPlantShowGreen(managerPlantArrayEx, info.partner_plant_id_4) || IsPlantShowGreen(manageArrayAndProperty, info.partner_plant_id_4)) { 	
				col =  new Color32 (0, 255, 0, 255);
			}else{
				isActive = false;
			}
			cap_plant plant = PersistenceGameData.GetInstance ().GetPlantById (info.partner_plant_id_4);
			m_plantNameList.GetChild (3).GetComponent<UILabel> ().text = plant.plant_name;
			m_plantNameList.GetChild (3).GetComponent<UILabel> ().color = col;
			m_plantNameList.GetChild (3).GetComponent<UIPartnerNameClickItem>().m_plantId = info.partner_plant_id_4;
		}else{
			m_plantNameList.GetChild (3).GetComponent<BoxCollider>().enabled = false;
		}
		
		
		if(info.partner_plant_id_5!=0){
			Color32 col =  new Color32 (200, 200, 200, 255);
			if (IsPlantShowGreen(managerPlantArrayEx, info.partner_plant_id_5) || IsPlantShowGreen(manageArrayAndProperty, info.partner_plant_id_5)) { 	
				col =  new Color32 (0, 255, 0, 255);
			}else{
				isActive = false;
			}
			cap_plant plant = PersistenceGameData.GetInstance ().GetPlantById (info.partner_plant_id_5);
			m_plantNameList.GetChild (4).GetComponent<UILabel> ().text = plant.plant_name;
			m_plantNameList.GetChild (4).GetComponent<UILabel> ().color = col;
			m_plantNameList.GetChild (4).GetComponent<UIPartnerNameClickItem>().m_plantId = info.partner_plant_id_5;
		}else{
			m_plantNameList.GetChild (4).GetComponent<BoxCollider>().enabled = false;
		}
		
		if(info.partner_plant_id_6!=0){
			Color32 col =  new Color32 (200, 200, 200, 255);
			if (IsPlantShowGreen(managerPlantArrayEx, info.partner_plant_id_6) || IsPlantShowGreen(manageArrayAndProperty, info.partner_plant_id_6)) { 	
				col =  new Color32 (0, 255, 0, 255);
			}else{
				isActive = false;
			}
			cap_plant plant = PersistenceGameData.GetInstance ().GetPlantById (info.partner_plant_id_6);
			m_plantNameList.GetChild (5).GetComponent<UILabel> ().text = plant.plant_name;
			m_plantNameList.GetChild (5).GetComponent<UILabel> ().color = col;
			m_plantNameList.GetChild (5).GetComponent<UIPartnerNameClickItem>().m_plantId = info.partner_plant_id_6;
		}else{
			m_plantNameList.GetChild (5).GetComponent<BoxCollider>().enabled = false;
		}

		// Even when every plant is present, a combination below max level is not active. For
		// example, all names green with isMaxLevel false shows STR_NOT_ACTIVE.
		if (isMaxLevel == false)
			isActive = false;
		
		if(isActive){
			m_status.text = StringInfo.getString(StringInfo.STR_ACTIVE);
		}else{
			m_status.text = StringInfo.getString(StringInfo.STR_NOT_ACTIVE);
		}
		
	}
}
