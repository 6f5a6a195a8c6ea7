/*
 * Fills one hero ranking row with the rank, player name, instance name and a gender sprite:
 * "Rank_Image_4" for playerGender 1 and "Rank_Image_5" otherwise.
 */
using UnityEngine;

public class ManageHeroRankCell : MonoBehaviour {
	public UILabel rankNum;
	public UISprite gender;
	public UILabel playerName;
	public UILabel instanceMode;
	public UILabel instanceName;

	public void initHeroRankCell(HeroesListInfo info){
		rankNum.text = info.rank + "";
		if(info.playerRankListInfo.playerGender == 1)
		{
			gender.spriteName = "Rank_Image_4";
		}
		else
		{
			gender.spriteName = "Rank_Image_5";
		}
		playerName.text = info.playerRankListInfo.nickName;
		instanceName.text = info.instanceName;
	}
}
