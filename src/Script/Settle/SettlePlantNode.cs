/*
 * Fills one settlement row: the icon from its id, level and family, then the name, then the
 * experience gained with a leading plus sign (120 shows as +120).
 */
using UnityEngine;

public class SettlePlantNode : MonoBehaviour {

	public IconNode plantIcon;
	public UILabel UI_PlantName;
	public UILabel UI_PlantExp;

	// Use this for initialization
	public void initSettlePlantNode(int plantIconId, string plantName, int family, int level, int exp)
	{
		plantIcon.initIconNode(plantIconId, level, family);
		UI_PlantName.text = plantName;
		UI_PlantExp.text = "+" + exp;
	}
}
