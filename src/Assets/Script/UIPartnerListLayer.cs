/*
 * On start, registers itself with the layer manager and creates one item prefab per partner entry
 * for the static plant id. It then fills the tip label with the static max process value, so both
 * statics must be set before Start runs. OnDestroy unregisters the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPartnerListLayer : MonoBehaviour {

	public static int m_plantId = 0;
	public static int max_plant_process = 0;

	public UIGrid m_parent;
	public UILabel m_tip;

	void Start () {

		LayerManager.getInstance().addOnSpeicalCommonLayer (gameObject, true);

		//lay out item
		List<cap_plant_partner_info> list = PersistenceGameData.GetInstance().GetPlantPartnerList(m_plantId);
		// A null list leaves the grid empty, but the tip label is still filled.
		if(list !=null){
			for(int i=0;i<list.Count;i++){
				cap_plant_partner_info info = list[i];
				GameObject itemGo = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/PlantLayer/UIPartnerListLayerItem",m_parent.transform,new Vector3(0,0,-2));
				UIPartnerListLayerItem uIPartnerListLayerItem = itemGo.GetComponent<UIPartnerListLayerItem>();
				uIPartnerListLayerItem.SetInfo(info);

			}
			m_parent.Reposition();
		}
			
		m_tip.text = StringInfo.getString(StringInfo.STR_PARTNER_1) + max_plant_process + StringInfo.getString(StringInfo.STR_PARTNER_2);
	}

	void OnDestroy(){
		LayerManager.removeOnSpeicalCommonLayer(gameObject);
	}

	void Close(GameObject item)
	{
		Destroy(gameObject);
	}
}
