/*
 * String keys that name main menu targets. The guide code in MainMenuSceneManager matches a target
 * key against these and against the keys in MainMenuItemInfo.
 */
using UnityEngine;

public class MainMenuConfig {

	public const string MAINMENU_ITEM_INSTANCE = "instance";
	public const string MAINMENU_ITEM_PETSHOP = "petshop";
	public const string MAINMENU_ITEM_MATCH = "match";
	public const string MAINMENU_ITEM_GOLD = "gold";
	public const string MAINMENU_ITEM_RANK = "rank";
	public const string MAINMENU_ITEM_MYSTERYCAVE = "mysterycave";
	public const string MAINMENU_WORLD_BOSS  = "worldboss";
	public const string MAINMENU_GEM = "gem";

}
