/*
 * Widens or heightens this object's local scale so a FixedSize NGUI root still fills screens whose
 * aspect differs from the reference ratio below.
 */
using UnityEngine;


public class UICameraFull : MonoBehaviour 
{

    private UIRoot m_UIRoot;
	private Transform	m_Transform;

	void Awake()
	{
		m_Transform = transform;
		m_UIRoot = NGUITools.FindInParents<UIRoot>(gameObject);
		if(m_UIRoot.scalingStyle == UIRoot.Scaling.FixedSize)
		{
			//width/height
			float widthOrHeight = (float)Screen.width/Screen.height;
			//width/heigt = 1.666667 = 800/480
			float wh =1.666666666f;
			// The axis grows by the ratio of ratios. At 1920x1080, 1.7778/1.6667 ≈ 1.067, so x
			// grows about 6.7%. At 4:3, 1.6667/1.3333 = 1.25 on y. An exact match changes nothing.
			if( widthOrHeight > wh)
			{
				float max = widthOrHeight/wh ;
				m_Transform.localScale = new Vector3(m_Transform.localScale.x*max,m_Transform.localScale.y,m_Transform.localScale.z);
			}
			else if(widthOrHeight < wh)
			{
				float max = wh/widthOrHeight;
				m_Transform.localScale = new Vector3(m_Transform.localScale.x,m_Transform.localScale.y*max,m_Transform.localScale.z);
			}
		}
	}
   
}
