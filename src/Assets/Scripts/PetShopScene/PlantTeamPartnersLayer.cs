/*
 * A popup listing one plant's partner groups. Start registers it with LayerManager, init creates
 * one PlantTeamPartnersItem per partner record under m_grid and then lays the grid out, and OnExit
 * unregisters and destroys it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlantTeamPartnersLayer : MonoBehaviour {

    public UIGrid m_grid;                                // 宠物伙伴列表

    void Start() {
        LayerManager.getInstance().addLayer(this.gameObject);
    } 

    /// <summary>
    /// 根据植物id和植物等级
    /// </summary>
    /// <param name="plantId"></param>
    /// <param name="isMaxLevel"></param>
    public void init(int plantId, bool isMaxLevel)
    {
        List<cap_plant_partner_info> plantPartnerInfo = PersistenceGameData.GetInstance().GetPlantPartnerList(plantId);
        for (int i = 0; i < plantPartnerInfo.Count; i++)
        {
            GameObject obj = CommonFunc.CreateGameObjectByPath("Prefab/PetShop/PlantTeamPartnersItem", m_grid.transform, Vector3.zero);
            PlantTeamPartnersItem item = obj.GetComponent<PlantTeamPartnersItem>();
            // Each row is given true for max level and null for both managers, so its colours come
            // from the player's global data.
            item.SetInfo(true, plantPartnerInfo[i], null,null);
        }

        cap_plant plantInfo = PersistenceGameData.GetInstance().GetPlantById(plantId);
        if (plantInfo == null)
        {
            Debug.LogError("CreatePartnersList not find plantId Info" + plantId);
        }
        // The layout runs once, after all rows exist.
        m_grid.Reposition();
    }

    void OnExit()
    {
        LayerManager.removeLayer(this.gameObject);
        Debug.Log("-------  OnExit -------");
        Destroy(this.gameObject);
    }

    void OnDestory()
    {
    }
}
