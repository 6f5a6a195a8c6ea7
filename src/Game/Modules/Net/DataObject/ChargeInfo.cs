/*
 * Holds an icon id, three numbers and a string, tagged with JR_Field indexes 20 to 24.
 */
using TaltaNex.Network;

public class ChargeInfo
{
	[JR_Field(fieldIndex=20)]
	public int iconId;
	[JR_Field(fieldIndex=21)]
	public int moneyRMB;
	[JR_Field(fieldIndex=22)]
	public int diamond;
	[JR_Field(fieldIndex=23)]
	public byte discount;
	[JR_Field(fieldIndex=24)]
	public string Reserved1;

	public ChargeInfo()
	{
	}
}
