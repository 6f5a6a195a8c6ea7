/*
 * On a name click, opens an evolution map for the plant id stored on the clicked object's
 * UIPartnerNameClickItem.
 */
using UnityEngine;

public class UIPartnerNameClick: MonoBehaviour {


	void PlantNameClick(GameObject item)
	{
		GameObject go = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/PlantLayer/EvolutionMap", null, new Vector3(40, 40, 0));
		ManageEvolutionMap manageEvolutionMap = go.GetComponent<ManageEvolutionMap>();
		manageEvolutionMap.initEvolutionMap(item.GetComponent<UIPartnerNameClickItem>().m_plantId,69f);
	}
}
