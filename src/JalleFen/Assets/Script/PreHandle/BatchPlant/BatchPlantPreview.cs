/*
 * Shows a preview of goods icons. Start adds the object to LayerManager, init fills
 * plantIconTextrue slot by slot from each GoodsInfo's goodsIcon, and OnExit destroys the object.
 * infoList must be no longer than plantIconTextrue.
 */
using UnityEngine;
using System.Collections.Generic;

public class BatchPlantPreview : MonoBehaviour
{
	public UIGrid m_grid;
	
	public UIIconManager[] plantIconTextrue;
	
	private List<GoodsInfo> m_goodsInfo;
	
	void Start () {
		LayerManager.getInstance().addLayer(gameObject);
	}
	
	public void init (List<GoodsInfo> infoList)
	{
		Debug.Log("-------- init --------");
		m_goodsInfo = infoList;
		for(int i = 0; i < m_goodsInfo.Count;i ++)
		{
			plantIconTextrue[i].ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM,m_goodsInfo[i].goodsIcon);
		}
	}
	
	public void OnExit()
	{
		Debug.Log("-------- OnExit --------");
		Destroy(gameObject);
	}
	
	public void OnPlantPreview()
	{
		Debug.Log("-------- OnExit --------");
	}
}
