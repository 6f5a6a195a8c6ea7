/*
 * Holds an icon number and two strings for one drop entry, tagged 20 to 22.
 */
using TaltaNex.Network;

public class ActivityInstancesTabDropInfo
{
	[JR_Field(fieldIndex=20)]
	public short goodsIcon;
	[JR_Field(fieldIndex=21)]
	public string goodsName;
	[JR_Field(fieldIndex=22)]
	public string goodsDesc;

	public ActivityInstancesTabDropInfo()
	{
	}
}
