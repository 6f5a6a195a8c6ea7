//进入精灵界面时默认打开的页签
public enum PlantSceneStartTab
{
	/// <summary>
	/// Values 0 to 4 are explicit, so each tab keeps its number if the members move.
	/// </summary>
	detailInfo = 0,
	mix = 1,
	evolution = 2,
	poperty = 3,
	gem = 4,
}
