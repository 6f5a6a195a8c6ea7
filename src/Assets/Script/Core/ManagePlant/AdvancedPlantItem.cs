/*
 * Displays one candidate row in the consumable-pet list. It shows the pet's name, family, star
 * icons and the experience it would give. When the reason code marks the pet as unusable, it shows
 * a mask with one matching reason badge and stores the reason text that AdvancedSelectList turns
 * into a toast.
 */
using UnityEngine;

public class AdvancedPlantItem : MonoBehaviour 
{
    public UILabel plantName;
    public UILabel plantFamily;
    public UILabel plantExp;
    public UISprite bgLight;
    public UISprite bgFrame;

    public Transform plantIconParent;
    public Transform starParent;

    public GameObject unavailableMaskView;
    public UISprite unavailableTip_IsArray;
    public UISprite unavailableTip_InProperty;
    public UISprite unavailableTip_Locked;
	public UISprite unavailableTip_InMatch;
    public UISprite unavailableTip_ProcessNotArrive;
    public UISprite unavailableTip_VipLimit;
    public UISprite unavailableWarning;

    /// <summary>
    /// Read by AdvancedSelectList when OK is pressed to know which pet the row represents.
    /// </summary>
    public user_plant m_userPlant;

    /// <summary>
    /// Stays null for a usable pet; AdvancedSelectList relies on null to mean the row can be
    /// selected.
    /// </summary>
    private string tip;
    public void initPlantMixItem(user_plant plant, int mainPlantFamily, GameObject targetGo, int reason)
    {
        m_userPlant = plant;
        plantName.text = plant.GetPlantName();
        plantFamily.text = CommonFunc.GetPlantFamilyTextByFamily(plant.plantDetail.family);

        // Family bonus plus a star term. Example: 1000 exp, same family as the main pet, 6 stars
        // gives 1000 × 0.3 + 6² × 100 = 300 + 3600 = 3900, rounded up before display.
        float exp = plant.plantInfo.plantExp * (mainPlantFamily == plant.plantDetail.family ? 0.3f : 0.2f)
            + (Mathf.Pow((float)plant.plantDetail.plant_process, 2) * 100f);
        plantExp.text = "可获得经验： [ffff00]" + (int)Mathf.Ceil(exp) + "[-]";

        plantName.color = CommonFunc.GetPlantFamilyColor(plant.plantDetail.family);
        bgLight.color = CommonFunc.GetPlantFamilyColor(plant.plantDetail.family);

        // A normal pet only hides the mask; the badges and tip are left untouched.
        if (reason == user_plant.PLANT_STUTAS_NOMRAL)
        {
            unavailableMaskView.SetActive(false);
        }
        else
        {
            // All badges are hidden first, so at most one reason badge is visible.
            unavailableTip_IsArray.gameObject.SetActive(false);
            unavailableTip_Locked.gameObject.SetActive(false);
            unavailableTip_InProperty.gameObject.SetActive(false);
			unavailableTip_InMatch.gameObject.SetActive(false);
            unavailableTip_ProcessNotArrive.gameObject.SetActive(false);
            unavailableTip_VipLimit.gameObject.SetActive(false);

            // The warning sprite sits at x -78 for the status reasons and at x -130 for the VIP
            // and star-level reasons.
            Vector3 localPos = new Vector3(-78f, 0, 0);
            Vector3 VipLocalPos = new Vector3(-130f, 0, 0);
            if (reason == user_plant.PLANT_STUTAS_IN_PLANT_ARRAY)
            {
                unavailableWarning.transform.localPosition = localPos;
                unavailableTip_IsArray.gameObject.SetActive(true);
                tip = "当前宠物已出战，不能被进阶";
            }
            else if (reason == user_plant.PLANT_STUTAS_IN_MATCH)
            {
                unavailableWarning.transform.localPosition = localPos;
                unavailableTip_InMatch.gameObject.SetActive(true);
                tip = "当前宠物已参赛，不能被进阶";
            }
            else if (reason == user_plant.PLANT_STUTAS_IN_PROPERTY)
            {
                unavailableWarning.transform.localPosition = localPos;
                unavailableTip_InProperty.gameObject.SetActive(true);
                tip = "当前宠物已出阵，不能被进阶";
            }
            else if (reason == user_plant.PLANT_STUTAS_LOCKED)
            {
                unavailableWarning.transform.localPosition = localPos;
                unavailableTip_Locked.gameObject.SetActive(true);
                tip = "当前宠物已被锁，不能被进阶";
            }
            else if (reason == user_plant.PLANT_VIP_LIMIT)
            {
                unavailableWarning.transform.localPosition = VipLocalPos;
                unavailableTip_VipLimit.gameObject.SetActive(true);
                tip = "VIP2及以上玩家才可进行进阶";
            }
            else if (reason == user_plant.PLANT_PROCESS_NOT_ARRIVE)
            {
                unavailableWarning.transform.localPosition = VipLocalPos;
                unavailableTip_ProcessNotArrive.gameObject.SetActive(true);
                tip = "当前宠物未达6星，不可被进阶。";
            }
        }
        
        // The icon and stars are built for every row, whether usable or not.
        GameObject icon = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/PlantLayer/IconNode", plantIconParent, Vector3.zero);
        icon.GetComponent<IconNode>().initIconNode(plant.plantInfo.plantIconId, plant.plantInfo.plantLevel , plant.plantDetail.family);
        PlantStarManager.GetInstance().ShowPlantStar(plant.plantDetail, starParent, Vector3.zero);
    }

    public string getUnavailableTip()
    {
        return tip;
    }
}
