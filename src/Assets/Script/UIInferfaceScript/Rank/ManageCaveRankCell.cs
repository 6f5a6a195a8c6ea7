/*
 * Fills one cave ranking row with the rank, name, gender sprite (1 gives "Rank_Image_4", otherwise
 * "Rank_Image_5") and the stage reached.
 */
using UnityEngine;

public class ManageCaveRankCell : MonoBehaviour {
	public UILabel rankNum;
	public UISprite gender;
	public UILabel playerName;
	public UILabel stage;

	public void initCaveRankCell(PlayerCaveRank info){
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
		// The stage number is wrapped in NGUI colour tags inside fixed text, so stage 12 gives
		// "第[05C256]12[-]关".
		stage.text = "第[05C256]"+info.stage+"[-]关";
	}
	
}
