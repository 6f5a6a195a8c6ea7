/*
 * Keeps the GoodsInfo handed to init in a private field.
 */
using UnityEngine;

public class BatchPlantPreviewItem : MonoBehaviour
{
	private GoodsInfo m_goodsInfo;
	
	public void init (GoodsInfo info)
	{
		m_goodsInfo = info;
	}
}
