/*
 * Fills a grid with starNum stars as they appear on the prefab, then adds empty-background stars
 * up to starTotalNum, and lays the grid out once all have been added.
 */
using UnityEngine;

public class PlantStar : MonoBehaviour 
{
	public UIGrid starGrid;
	public GameObject starPrefab;

	public void ShowPlantStar(int starNum, int starTotalNum)
	{
		for(int i = 0; i < starNum; i++)
		{
			GameObject obj = CommonFunc.CreateGameObject(starGrid.gameObject, starPrefab);
			obj.transform.localScale = starPrefab.transform.localScale;
		}

		// If starNum is greater than starTotalNum, the count is negative and no background stars
		// are added.
		for(int j = 0; j < starTotalNum-starNum; j++)
		{
			GameObject obj = CommonFunc.CreateGameObject(starGrid.gameObject, starPrefab);
			obj.transform.localScale = starPrefab.transform.localScale;
			obj.GetComponent<UISprite>().spriteName = "Star_BG_1";
		}
		starGrid.Reposition();
	}
}
