/*
 * Registers the shop-and-warehouse screen with the back-key, layer and guide managers when it
 * starts. It also subscribes the warehouse button refresh to warehouse data changes, and OnDestroy
 * undoes each of these registrations. The back key and the close button both load the main menu
 * scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIShopAndWarehouseLayer : BackDeal
{
    //guide需要注册的UI摄像机
    public List<Camera> m_cameraList; 
    public UIWarehouse m_warehouse;

	void Start () 
	{
        BackDealManager.getInstance().Add(this);
		LayerManager.getInstance().addOnSpeicalCommonLayer(this.gameObject, true);
		
        // The cameras are passed to the guide so it can work with this screen's UI.
        GuideManager.getInstance().AddStep(m_cameraList);
        WarehouseTempleteData.GetInstance().addNotify(new WarehouseTempleteData.ShowRefreshFlag(m_warehouse.refreshWarehouseBtnStatus));

	}

    void OnDestroy()
	{
        BackDealManager.getInstance().Del(this);
        LayerManager.removeOnSpeicalCommonLayer(this.gameObject);
        WarehouseTempleteData.GetInstance().removeNotify(new WarehouseTempleteData.ShowRefreshFlag(m_warehouse.refreshWarehouseBtnStatus));
    }
    
    public override void DealBackKey()
	{
		Close(null);
	}

	//关闭按钮
	private void Close(GameObject item)
	{
        // Leaving the screen loads a new scene, which destroys this object and triggers
        // OnDestroy's cleanup.
        CommonFunc.LoadNewLevel("MainMenuScene");
    }
}
