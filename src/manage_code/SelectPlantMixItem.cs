/*
 * Fills one row of the mix selection list: name, family, the experience this plant would give,
 * icon and stars, plus an unavailability mask chosen by the reason code. The tip for the chosen
 * reason is kept in tip and returned by getUnavailableTip; switchSelectEffect and
 * refreshItemForCheck only restyle the row.
 */
using UnityEngine;

public class SelectPlantMixItem : MonoBehaviour
{
	public UILabel plantName;
	public UILabel plantFamily;
	public UILabel plantExp;
	public UISprite bgLight;
	public UISprite bgFrame;
	public UISprite selectFlag;
	public Transform plantIconParent;
	public Transform starParent;
	public UIButtonMessage messageScript;
	
	public GameObject unavailableMaskView;
	public UISprite unavailableTip_IsArray;
	public UISprite unavailableTip_InProperty;
	public UISprite unavailableTip_Locked;
	public UISprite unavailableTip_InMatch;
	public UISprite unavailableTip_VipLimit;
	public UISprite unavailableWarning;
	
	private string tip;
	

	
	public void initPlantMixItem(user_plant plant, bool isChecked, int mainPlantFamily, GameObject targetGo, int reason)
	{
		messageScript.target = targetGo;
		
		plantName.text = plant.GetPlantName();
		plantFamily.text = CommonFunc.GetPlantFamilyTextByFamily(plant.plantDetail.family);
		// Experience offered is 30% of plantExp when the family matches the main plant, otherwise
		// 20%, plus 100 times plant_process squared, rounded up. With plantExp 1000 and
		// plant_process 3, a same-family plant gives 300 + 900 = 1200 and any other family gives
		// 1100.
		float addExp = plant.plantInfo.plantExp * (mainPlantFamily == plant.plantDetail.family ? 0.3f: 0.2f) + Mathf.Pow(plant.plantDetail.plant_process,2) * 100;
		plantExp.text = "可获得经验： [ffff00]" + (int)Mathf.Ceil(addExp) + "[-]";
		plantName.color = CommonFunc.GetPlantFamilyColor(plant.plantDetail.family);
		bgLight.color = CommonFunc.GetPlantFamilyColor(plant.plantDetail.family);
		
		// For a normal plant the mask is hidden and tip is not set, so getUnavailableTip returns
		// null or the value from an earlier call.
		if(reason == user_plant.PLANT_STUTAS_NOMRAL)
		{
			//very normal
			unavailableMaskView.SetActive(false);
		}else
		{
			//hide all
			unavailableTip_IsArray.gameObject.SetActive(false);
			unavailableTip_Locked.gameObject.SetActive(false);
			unavailableTip_InProperty.gameObject.SetActive(false);
			unavailableTip_InMatch.gameObject.SetActive(false);
			unavailableTip_VipLimit.gameObject.SetActive(false);
			
			//warningPos
			Vector3 vec3_normal = new Vector3(-78, 0, 0);
			Vector3 vec3_vip = new Vector3(-130, 0, 0);
			
			// Each known reason moves the warning icon, shows its single tip sprite and stores its
			// tip text; an unrecognised reason leaves every tip sprite hidden and tip unchanged.
			if(reason == user_plant.PLANT_STUTAS_IN_PLANT_ARRAY)
			{
				unavailableWarning.transform.localPosition = vec3_normal;
				
				//fightState
				unavailableTip_IsArray.gameObject.SetActive(true);
				tip = "当前宠物已出战，不能被融合";
			}else if(reason == user_plant.PLANT_STUTAS_IN_MATCH)
			{
				unavailableWarning.transform.localPosition = vec3_normal;
				
				//fightState
				unavailableTip_InMatch.gameObject.SetActive(true);
				tip ="当前宠物已参赛，不能被融合";
			}else if(reason == user_plant.PLANT_STUTAS_IN_PROPERTY)
			{
				unavailableWarning.transform.localPosition = vec3_normal;
				
				//property
				unavailableTip_InProperty.gameObject.SetActive(true);
				tip ="当前宠物已出阵，不能被融合";
			}else if(reason == user_plant.PLANT_STUTAS_LOCKED)
			{
				unavailableWarning.transform.localPosition = vec3_normal;
				
				//lockState
				unavailableTip_Locked.gameObject.SetActive(true);
				tip ="当前宠物已被锁，不能被融合";
			}else if(reason == user_plant.PLANT_VIP_LIMIT)
			{
				// The VIP tip places the warning further left, at -130 instead of -78.
				unavailableWarning.transform.localPosition = vec3_vip;
				
				//vipinfo
				unavailableTip_VipLimit.gameObject.SetActive(true);
				tip = "VIP2及以上玩家才可进行融合";
			}
		}
		
		GameObject icon = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/PlantLayer/IconNode", plantIconParent, Vector3.zero);
		icon.GetComponent<IconNode>().initIconNode(plant.plantInfo.plantIconId, plant.plantInfo.plantLevel, plant.plantDetail.family);
		
		PlantStarManager.GetInstance().ShowPlantStar(plant.plantDetail, starParent, Vector3.zero);
		
		// Checkbox state is applied last, after the icon and stars are built.
		refreshItemForCheck(isChecked);
	}
	
	public void switchSelectEffect(bool isSelected)
	{
		bgFrame.color = isSelected ? Color.green : Color.white;
	}

	public void refreshItemForCheck(bool isChecked)
	{
		//isChecked
		selectFlag.spriteName = isChecked ? "Common_Checkbox_2" : "Common_Checkbox_1";
	}
	
	public string getUnavailableTip()
	{
		return tip;
	}
}
