/*
 * Fills one combat power ranking row with the rank, plant name and fighting capacity.
 */
using UnityEngine;

public class ManagePowerRankCell : MonoBehaviour {
	public UILabel rankNum;
	public UILabel plantName;
	public UILabel powerNum;

	public void initPowerRankCell(CombatPowerDarenInfo info){
		rankNum.text = info.rank + "";
		plantName.text = info.plantName;
		powerNum.text = info.fightingCapacity + "";
	}
}
