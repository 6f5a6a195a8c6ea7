/*
 * Writes the player's icon, name, level, diamonds and VIP level into assigned NGUI widgets;
 * ResourceLoader fills the icon texture from the id.
 */
using UnityEngine;

public class PlayerBaseInfo : MonoBehaviour {
	public UITexture UI_PlayerIcon;
	public UISprite UI_VIPIcon;
	public UILabel UI_PlayerName;
	public UILabel UI_PlayerLevel;
	public UILabel UI_PlayerDiamod;
	public UILabel UI_PlayerVipLevel;
	
	public void setPlayerIcon(int iconId) {
		ResourceLoader.GetInstance().GetPlayerIconById(iconId, UI_PlayerIcon);		
	}
	
	public void setPlayerName(string name) {
		UI_PlayerName.text = name;
	}
	
	public void setPlayerLevel(int level) {
		UI_PlayerLevel.text = level + "";
	}
	
	/// <summary>
	/// When VIP is disabled the label reads "VIP 0" whatever the vip value is.
	/// </summary>
	public void setPlayerVIPLevel(int vip, bool VipEnable) {
		if(VipEnable == false)
		{
			UI_PlayerVipLevel.text = "VIP " + 0;
		}
		else
		{
			UI_PlayerVipLevel.text = "VIP " + vip;
		}
	}
	
	
	public void setPlayerDiamod(uint diamod) {
		UI_PlayerDiamod.text = diamod + "";
	}
}
