/*
 * Fills one honor ranking row with the rank, player name, honor points and a gender sprite:
 * playerGender 1 picks "Rank_Image_4", and any other value picks "Rank_Image_5".
 */
using UnityEngine;

public class ManageBattleRankCell : MonoBehaviour {
	public UILabel rankNum;
	public UISprite gender;
	public UILabel playerName;
	public UILabel GloryNum;
	public UILabel winRateNum;

	public void initBattleRankCell(HonorIntegrationInfo info){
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
		GloryNum.text = info.honorIntegration + "";

	}

}
