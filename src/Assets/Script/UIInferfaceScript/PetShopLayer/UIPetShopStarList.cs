/*
 * Rebuilds a row of maxNum star sprites under m_parent, centred on the parent, with the first num
 * stars using "Level_Star_2" and the rest "Level_Star_1".
 */
using UnityEngine;

public class UIPetShopStarList : MonoBehaviour {

	public Transform m_parent;
	public UIAtlas m_plantExchangeStar;
	
	/// <summary>
	/// Sets the info.
	/// </summary>
	/// <param name="num">Number.</param>
	/// <param name="maxNum">Max number.</param>
	public void SetInfo(int num,int maxNum)
	{
		CommonFunc.DestroyAllChild (m_parent);
		// Stars are 18 wide with a 9 gap, so each step is 27; for maxNum 3 the row is 72 wide,
		// start is -27, and the stars sit at -27, 0 and 27. A maxNum of 0 creates no stars.
		float parentLengh = maxNum * 18 + (maxNum - 1) * 9;
		float start = -parentLengh / 2f + 9;
		for (int i = 0; i < maxNum; i++) 
		{
			GameObject star = new GameObject ();
			star.layer = LayerMask.NameToLayer ("UI");
			star.transform.parent = m_parent;
			star.transform.localPosition = new Vector3(start+i*27, 0, -100);
			star.transform.localScale = new Vector3(18,18, 0);
			UISprite sp = star.gameObject.AddComponent<UISprite>();
			sp.atlas = m_plantExchangeStar;
			if(i<num)
			{
				sp.name = "Level_Star_2";
				sp.spriteName = "Level_Star_2";
			}
			else
			{
				sp.name = "Level_Star_1";
				sp.spriteName = "Level_Star_1";
			}

		}
	}
}
