/*
 * Has the same shape as ActivityInstancesTabDropInfo but without goodsName, so goodsDesc takes
 * index 21.
 */
using TaltaNex.Network;

public class ActivityInstancesTabDropInfolist
{
	[JR_Field(fieldIndex=20)]
	public short goodsIcon;
	[JR_Field(fieldIndex=21)]
	public string goodsDesc;

	public ActivityInstancesTabDropInfolist()
	{
	}
}
