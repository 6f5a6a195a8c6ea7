/*
 * Shows a pet's evolution path as a row of info nodes with arrows between them. Start registers
 * the object as a special common layer, and OnExit unregisters and destroys it. initEvolutionMap
 * rebuilds both grids from the roadmap table, but only when the plant id changes.
 */
using System.Collections.Generic;
using UnityEngine;
using TaltaNex.Network;

public class ManageEvolutionMap : MonoBehaviour
{
    public Camera layerCamera;
    public UIGrid mapGrid;
    public UIGrid arrowGrid;
    public UIDraggablePanel panelScript;

    public Transform leftMaxTrans;
    public Transform rightMaxTrans;

    /// <summary>
    /// Starts at 0, so a first call with plant id 0 returns before building anything.
    /// </summary>
    private int currentPlantId;

    /// <summary>
    /// Background tint for each stage, indexed by its position in the roadmap.
    /// </summary>
    private Color[] bgColor = new Color[]
    {
        Color.white,
        Color.red,
        Color.blue,
        Color.green,
        Color.yellow,
		Color.cyan
    };

    // Use this for initialization
    void Start()
    {
		LayerManager.getInstance().addOnSpeicalCommonLayer(gameObject, true);
    }

	void OnExit()
	{
		LayerManager.removeOnSpeicalCommonLayer(gameObject);
		Destroy(this.gameObject);
	}

    public void initEvolutionMap(int plantId, float cameraDepth)
    {
        // Camera depth is applied even when the map is not rebuilt.
        layerCamera.depth = cameraDepth;

        if (plantId == currentPlantId)
        {
            return;
        }

        CommonFunc.DestroyAllChild(mapGrid.transform);
        CommonFunc.DestroyAllChild(arrowGrid.transform);

        currentPlantId = plantId;
        List<const_evolution_roadmap> mapList = PersistenceGameData.GetInstance().getPlantEvalRoadmap(plantId);

        for (int i = 0; i < mapList.Count; i++)
        {
            // Each node is built from the species data, with a detail record that carries only the
            // id and name.
            cap_plant plant = PersistenceGameData.GetInstance().GetPlantById(mapList[i].plant_id);

            PlayerPlantDetailInfo plantInfo = new PlayerPlantDetailInfo();
            plantInfo.plantId = plant.plant_id;
            plantInfo.nickName = plant.plant_name;

            // The last stage has no requirement text; every other stage shows the level at which
            // it can evolve.
            if (i == mapList.Count - 1)
            {
                plant.plant_desc = string.Empty;
            }
            else
            {
                plant.plant_desc = "等级 " + mapList[i].min_plant_level + " 可进化";
            }

            user_plant u_plant = new user_plant();
            u_plant.plantDetail = plant;
            u_plant.plantInfo = plantInfo;

            GameObject tmpPalnetInfo = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/PlantLayer/PlantBaseInfo", mapGrid.transform, Vector3.zero);
            PlantBaseInfo com = tmpPalnetInfo.GetComponent<PlantBaseInfo>();
            // The value passed rises 2000 per stage: 12000, 14000, 16000. Node cameras use one
            // depth above the layer camera.
            com.initPlantBaseInfo(PlantBaseInfo.plantBaseInfoType.ForEvolutionMap, u_plant, 12000f + (float)i * 2000f, string.Empty, layerCamera.depth + 1, layerCamera, leftMaxTrans, rightMaxTrans);
            com.setBgColor(bgColor[i]);
            // One arrow for each node after the first, so n stages give n − 1 arrows.
            if (i != 0)
            {
                GameObject arrowTmp = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/PlantLayer/ArrowRight", arrowGrid.transform, Vector3.zero);
                arrowTmp.transform.localScale = new Vector3(47f, 67f, 1f);
            }
        }
        // The panel scroll is reset, then both grids are laid out for the new children.
        panelScript.ResetPosition();
        mapGrid.Reposition();
        arrowGrid.Reposition();
    }
}
