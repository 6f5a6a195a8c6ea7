/*
 * Rebuilds the star row: maxNum sprites 18 units wide with 9-unit gaps, centred on m_parent, with
 * the first num filled and the rest empty.
 */
using UnityEngine;

public class UIManualStarList : MonoBehaviour {

	public Transform m_parent;
	public UIAtlas m_manualStar;

	public void SetInfo(int num, int maxNum)
	{
		CommonFunc.DestroyAllChild (m_parent);
		float max = maxNum * 18 + (maxNum - 1) * 9;
		// For maxNum = 3 the row is 72 wide, the first centre is -27, and the stars sit at -27, 0
		// and 27.
		float first = -max / 2 + 9;
		for (int i = 0; i < maxNum; i ++) 
		{
			GameObject temp = new GameObject();
			temp.transform.parent = m_parent;
			temp.transform.localPosition = new Vector3(first + i * 27, 0.0f, -100.0f);
			temp.transform.localScale = new Vector3(18, 18, 0.0f);
			UISprite tempSprite = temp.gameObject.AddComponent<UISprite>();
			tempSprite.atlas = m_manualStar;
			if( i < num )
			{
				tempSprite.name = "Level_Star_2";
				tempSprite.spriteName = "Level_Star_2";
			}
			else
			{
				tempSprite.name = "Level_Star_1";
				tempSprite.spriteName = "Level_Star_1";
			}
		}
	}
}
