/*
 * Drives the rank detail panel, which has a player view and a plant view. Each init method shows
 * its own view and hides the other before the null check, so a null info still switches views
 * while the labels keep their earlier values. initDetail_plant loads the plant model and its
 * background, colours the name by advanceNum, and fills the family and attack type from local
 * plant data.
 */
using UnityEngine;

public class ManageDetail : MonoBehaviour {
	public Transform playerView;
	public UILabel playerRankNum;
	public UILabel playerLevel;
	public UILabel playerName;
	public UIIconManager playerPortrait;

	public Transform plantView;
	public UILabel plantRankNum;
	public UILabel plantLevel;
	public UILabel plantName;
	public UILabel ownerName;
	public UILabel family;
	public UILabel attackType;
	public UISprite familyIcon;
	public UISprite attackTypeIcon;
	public ManagePlantModel plantModelManager;
	public UITexture modelBg;

	public void initDetail_player(PlayerRankListInfo info, short rank){
		playerView.gameObject.SetActive (true);
		plantView.gameObject.SetActive (false);
		if(info == null){
			return ;
		}
		playerRankNum.text = rank + "";
		playerLevel.text = "LV." + info.playerLevel;
		playerName.text = info.nickName;
		playerPortrait.ShowIconByIconId (Globe.ICON_TYPE.ICON_TYPE_PLAYER_PORTRAIT,info.userIconId);
	}

	public void initDetail_plant(CombatPowerDarenInfo info,int advanceNum){
		playerView.gameObject.SetActive (false);
		plantView.gameObject.SetActive (true);
		if(info == null){
			return ;
		}
		plantModelManager.hideModelShadow = true;
		plantModelManager.initPlantModel (info.plantId,null);
		// The model background is chosen from the plant's attack_attibute in local data, looked up
		// by the same id as the model.
		ResourceLoader.GetInstance ().GetPlantModelBgById (CommonFunc.getPlantModelBg (
			PersistenceGameData.GetInstance ().GetPlantById (info.plantId).attack_attibute),modelBg);
		plantRankNum.text = info.rank + "";
		plantLevel.text = "LV."+info.plantLevel;
		// An advanceNum of 1 wraps the name in blue NGUI colour tags, 2 wraps it in yellow, and
		// any other value leaves it plain; advanceNum is also passed to the family icon lookup
		// below.
		if(advanceNum == 1){
			plantName.text = "[0000ff]" + info.plantName +"[-]";
		}
		else if(advanceNum == 2){
			plantName.text = "[ffff00]" + info.plantName +"[-]";
		}
		else{
			plantName.text = info.plantName;
		}
		ownerName.text = "[ffff00]主人[-]  " + info.nickName;
		cap_plant plant = PersistenceGameData.GetInstance ().GetPlantById (info.plantId);
		if (plant != null) {
			family.text = CommonFunc.GetPlantFamilyTextByFamily (plant.family);
			attackType.text = CommonFunc.GetPlantAttackTypeTextByAttackType (plant.attact_type);
			familyIcon.spriteName = CommonFunc.GetPlantFamilyIcon (plant.family, advanceNum);
			attackTypeIcon.spriteName = CommonFunc.GetAttackTypeIcon (plant.attact_type);
		}
	}
}
