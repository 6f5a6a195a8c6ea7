/*
 * Shows the plants an egg can give, in a normal list and an advanced list, with a detail panel for
 * one selected plant. init builds a list item for each plant id, registers it with its menu group
 * and selects the first advanced plant. A click reads the selected index from the menu of the
 * current tab and calls showPlantById. That method fills the stat labels, rebuilds the star
 * display and loads the 3D model. OnCreatePartners opens the partner popup for the selected plant.
 */
using System;
using System.Collections.Generic;
using TaltaNex;
using UnityEngine;

public class PlantPreview : MonoBehaviour
{
    public UILabel m_attackTypeText;
    public UILabel m_familyText;
    public UISprite m_attackType;
    public UISprite m_family;

    public UILabel m_plantName;
    public UILabel m_attackValue;
    public UILabel m_hpValue;
    public UILabel m_physicalDefense;
    public UILabel m_physicalShove;
    public UILabel m_criticalStrikeRate;
    public UILabel m_magicDefense;
    public UILabel m_magicShove;
    public UILabel m_plantDesc;
    public GameObject starList;
    public ManagePlantModel m_model;
    public UIGrid AdvancedGrid;
    public UIGrid NormalGrid;
    public MenuGroup AdvancedPlantMenu;
    public MenuGroup NormalPlantMenu;
    public MenuGroup TabPlantMenu;

    /// <summary>
    /// A value of 0 means no plant is selected, and OnCreatePartners then does nothing.
    /// </summary>
    private int m_selectPetId;
    /// <summary>
    /// In OnPlantClick, 0 selects the advanced list and any other value the normal list. It starts
    /// at 0, which matches the advanced plant that init shows first.
    /// </summary>
    private int m_tabIndex;
    private List<PetShopPreviewItem> AdvancedPlantList = new List<PetShopPreviewItem>();
    private List<PetShopPreviewItem> NormalPlantList = new List<PetShopPreviewItem>();
    /// <summary>
    /// Depth obtained from LayerManager in showPlantById and passed on to the model camera.
    /// </summary>
    private int m_cameraDepth = -1;

    private void Awake()
    {
        LayerManager.getInstance().addLayer(this.gameObject);
        m_tabIndex = 0;
        m_selectPetId = 0;
    }

    public void init(Egg_Preview_Info eggPreviewInfoList)
    {
        // i1 and j1 number the advanced and normal menu items in the order they are added, so a
        // menu index matches the same index in AdvancedPlantList or NormalPlantList.
        int i1 = 0;
        int j1 = 0;
        // Stays true until the first advanced plant has been shown.
        bool flag = true;

        foreach (SimpleString info in eggPreviewInfoList.plantIdList)
        {
            Debug.Log("info.value   " + info.m_str);
            // int.Parse throws if an id string is not numeric.
            int plantId = int.Parse(info.m_str);
            cap_plant plantValue = PersistenceGameData.GetInstance().GetPlantById(plantId);
            // An unknown id stops init at once, so the later normal items and the whole advanced
            // list are not built.
            if (plantValue == null)
            {
                Debug.Log("plantValue is null");
                return;
            }

            // 普通列表
            GameObject obj = CommonFunc.CreateGameObjectByPath("Prefab/PetShop/PlantExchangeScene/PlantPreviewItem", NormalGrid.transform, Vector3.zero);
            PetShopPreviewItem item_script = obj.GetComponent<PetShopPreviewItem>();
            item_script.SetInfo(plantValue.plant_icon, plantValue);
            this.NormalPlantList.Add(item_script);
            NormalPlantMenu.AddMenuGroupItemByIdx(obj, j1++);
        }

        foreach (SimpleString info in eggPreviewInfoList.superPlantIdList)
        {
            // 高级列表
            int plantId = int.Parse(info.m_str);
            Debug.Log("info.value   " + info.m_str);
            cap_plant plantValue = PersistenceGameData.GetInstance().GetPlantById(plantId);
            if (plantValue == null)
            {
                Debug.Log("plantValue is null");
                return;
            }

            GameObject obj = CommonFunc.CreateGameObjectByPath("Prefab/PetShop/PlantExchangeScene/PlantPreviewItem", AdvancedGrid.transform, Vector3.zero);
            PetShopPreviewItem item_script = obj.GetComponent<PetShopPreviewItem>();
            item_script.SetInfo(plantValue.plant_icon, plantValue);
            AdvancedPlantList.Add(item_script);
            AdvancedPlantMenu.AddMenuGroupItemByIdx(obj, i1++);
            // Only the first advanced plant is selected and shown; with an empty advanced list
            // nothing is shown and m_selectPetId stays 0.
            if (flag)
            {
                this.m_selectPetId = plantId;
                Debug.LogError("########################################## " + this.m_selectPetId);
                this.showPlantById(this.m_selectPetId);
                flag = false;
            }
        }
    }

    /// <summary>
    /// Fills the detail panel; a non-zero iconId counts as unlocked and gets real stats, while 0
    /// gets question marks.
    /// </summary>
    public void SetInfo(int family, int attackType, string plantName, int plantId, int iconId, int attack_attibute,const_plant_max_value value)
    {
        this.m_attackTypeText.text = CommonFunc.GetPlantAttackTypeTextByAttackType(attackType);
        this.m_familyText.text = CommonFunc.GetPlantFamilyTextByFamily(family);
        this.m_attackType.spriteName = CommonFunc.GetAttackTypeIcon(attackType);
        this.m_family.spriteName = CommonFunc.GetPlantFamilyIcon(family,0);

        this.m_plantName.text = plantName;
        cap_plant plantInfo = PersistenceGameData.GetInstance().GetPlantById(plantId);
        // With no plant record the description keeps its previous text.
        if (plantInfo != null)
        {
            this.m_plantDesc.text = plantInfo.plant_desc;
        }
        // Ratio stats are scaled to percent: a max_physical_shove of 0.25 becomes 25 and is shown
        // as "25%".
        if (iconId != 0)//已解锁
        {
            this.m_attackValue.text = string.Concat(value.max_attact);
            this.m_hpValue.text = string.Concat(value.max_hp);
            this.m_physicalShove.text = string.Concat(value.max_physical_shove * 100d) + "%";
            this.m_criticalStrikeRate.text = string.Concat(value.max_critical_strikeRate * 100d) + "%";
            this.m_physicalDefense.text = string.Concat(value.max_physical_defense);
            this.m_magicDefense.text = string.Concat(value.max_magic_defense);
            this.m_magicShove.text = string.Concat(value.max_magic_shove * 100d) + "%";
        }
        else
        {
            this.m_attackValue.text = "?";
            this.m_hpValue.text = "?";
            this.m_physicalShove.text = "?";
            this.m_criticalStrikeRate.text = "?";
            this.m_physicalDefense.text = "?";
            this.m_magicDefense.text = "?";
            this.m_magicShove.text = "?";
        }       
    }

    private void showPlantById(int plantId)
    {
        // Callers pass ids whose plant record already exists: init checks the lookup first, and
        // OnPlantClick takes the id from a stored record.
        const_plant_max_value value = PersistenceGameData.GetInstance().getPlantMaxValueById(plantId);
        cap_plant petInfo = PersistenceGameData.GetInstance().GetPlantById(plantId);
        this.SetInfo(petInfo.family, petInfo.attact_type, petInfo.plant_name, petInfo.plant_id, petInfo.plant_icon, petInfo.attack_attibute, value);

        // The old star display is destroyed before a new PlantStar is created, so starList holds
        // only the new one.
        CommonFunc.DestroyAllChild(this.starList.transform);
        GameObject starSpriteStar = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/PlantLayer/PlantStar", starList.transform, Vector3.zero);
        PlantStar sprite_star = starSpriteStar.GetComponent<PlantStar>();
        sprite_star.ShowPlantStar(petInfo.plant_process, petInfo.max_plant_process);

        this.m_model.initPlantModel(plantId);
        // Each call asks LayerManager for a new layer depth and sets the model camera to it.
        this.m_cameraDepth = LayerManager.getInstance().addLayerWithoutMaskLowerLayer();
        this.m_model.setModelCamera(true, this.m_cameraDepth);
    }

    private void OnExit()
    {
        // Unregisters from LayerManager before destroying itself.
        LayerManager.removeLayer(this.gameObject);
        Debug.Log("-------  OnExit -------");
        UnityEngine.Object.Destroy(gameObject);
    }

    /// <summary>
    /// 预览宠物列表
    /// </summary>
    private void OnTabSelect()
    {
        Debug.Log("----------  OnTabSelect ----------");
        // This only records the tab; the detail panel keeps the last plant until an item is
        // clicked.
        m_tabIndex = TabPlantMenu.m_currentSelectItem;
    }

    private void OnPlantClick()
    {
        Debug.Log("----------  OnPlantClick ----------");
        cap_plant pet;
        // The selected menu index is used directly as a list index, which relies on init numbering
        // items in list order.
        if (this.m_tabIndex == 0)
        {
            pet = this.AdvancedPlantList[this.AdvancedPlantMenu.GetSelectItem()].getPlant();
        }
        else
        {
            pet = this.NormalPlantList[this.NormalPlantMenu.GetSelectItem()].getPlant();
        }
        this.m_selectPetId = pet.plant_id;
        showPlantById(this.m_selectPetId);
    }

    /// <summary>
    /// 查看当前植物的伙伴
    /// </summary>
    public void OnCreatePartners()
    {
        Debug.Log("--- OnCreatePartners ---   "+this.m_selectPetId);
        if(this.m_selectPetId == 0)
        {
            Debug.Log("--- m_selectPetId is null ---");
            return;
        }
        // The popup is created without a parent and is told the plant is at max level.
        GameObject obj = CommonFunc.CreateGameObjectByPath("Prefab/PetShop/PlantTeamPartnersLayer", null, Vector3.zero);
        PlantTeamPartnersLayer partner = obj.GetComponent<PlantTeamPartnersLayer>();
        partner.init(this.m_selectPetId, true);
    }
}
