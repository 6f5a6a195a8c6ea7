/*
 * Lazily creates a single instance that redraws a plant's star row: it clears starParent,
 * instantiates the PlantStar prefab at pos, and passes plant_process and max_plant_process to it.
 */
using UnityEngine;

public class PlantStarManager
{
	
	private static PlantStarManager m_instance;
	
	public static PlantStarManager GetInstance()
	{
		if(m_instance == null)
		{
			m_instance = new PlantStarManager();
		}
		return m_instance;
	}
	
	public void ShowPlantStar(cap_plant plantInfo, Transform starParent, Vector3 pos)
	{
		CommonFunc.DestroyAllChild(starParent);
		
		GameObject starPanel = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/PlantLayer/PlantStar", starParent, pos);
		starPanel.GetComponent<PlantStar>().ShowPlantStar(plantInfo.plant_process, plantInfo.max_plant_process);
	}
}
