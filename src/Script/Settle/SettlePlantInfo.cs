/*
 * Plain data for one pet's row on the settlement screen, read by SettleUI.showPlantNode.
 */
using UnityEngine;

public class SettlePlantInfo
{
	public int plantId;
	public int plantIconId;
	public string plantName;
	public int plantLevel;
	public int plantFamily;
	public int plantExp;
}
