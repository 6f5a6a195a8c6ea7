/*
 * Fills one level ranking row with the rank, the name, the player's level prefixed with "LV." and
 * a gender sprite: 1 gives "Rank_Image_4", and anything else gives "Rank_Image_5".
 */
using UnityEngine;

public class ManageLevelRankCell : MonoBehaviour {
	public UILabel rankNum;
	public UISprite gender;
	public UILabel playerName;
	public UILabel playerLevel;

	public void initLevelRankCell(PlayerLevelListInfo info){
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
		playerLevel.text = "LV." + info.playerRankListInfo.playerLevel;
	}
	
}
