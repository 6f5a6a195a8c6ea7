/*
 * Lets the player drag the notice strip sideways. On release it tweens the strip over 0.5 seconds
 * to a page boundary, with pages 600 apart, clamped to the first and last page. Dragging and
 * snapping both do nothing when the layer has no notices.
 */
using UnityEngine;
using System.Collections;

public class NoticeOnDrag : MonoBehaviour {

	public NoticeLayer m_layer;
	public Vector3 	newLocal  = new Vector3(0.0f, 0.0f, 0.0f);

	void OnPress( bool isPress )
	{
		if (!isPress) 
		{
			if( m_layer.m_noticeList.Count == 0 )
				return;

			// Truncation toward zero picks the page nearer to zero first. For x = -1000 that gives
			// -600, and the 400 gap then moves the target to -1200; x = -800 stays at -600.
			newLocal = new Vector3((int)(m_layer.m_noticeParent.localPosition.x/600) * 600, 0.0f, 0.0f);

			if( Mathf.Abs( m_layer.m_noticeParent.localPosition.x - newLocal.x ) >= 300 )
			{
				if( m_layer.m_noticeParent.localPosition.x >= newLocal.x )
				{
					newLocal = new Vector3(newLocal.x + 600, 0.0f , 0.0f);
				}
				else 
				{
					newLocal = new Vector3(newLocal.x - 600 , 0.0f , 0.0f);
				}
			}


			// The clamps run after the rounding, so they override it past either end of the strip.
			if( m_layer.m_noticeParent.localPosition.x > 0 )
			{
				newLocal = new Vector3(0.0f, 0.0f, 0.0f);
			}
			
			if( m_layer.m_noticeParent.localPosition.x < -(m_layer.m_noticeList.Count - 1) * 600)
			{
				newLocal = new Vector3( -(m_layer.m_noticeList.Count - 1) * 600, 0.0f , 0.0f);
			}
			
			Hashtable ht = new Hashtable();
			ht.Add("position", newLocal);
			ht.Add("time", 0.5f);
			ht.Add("islocal", true);
			iTween.MoveTo(m_layer.m_noticeParent.gameObject, ht);
		}
	}

	void OnDrag(Vector2 delta)
	{
		if( m_layer.m_noticeList.Count == 0 )
			return;

		// Only x follows the drag; y and z are set to 0.
		m_layer.m_noticeParent.localPosition = new Vector3( m_layer.m_noticeParent.localPosition.x + delta.x, 0.0f , 0.0f );
				
	}
}
