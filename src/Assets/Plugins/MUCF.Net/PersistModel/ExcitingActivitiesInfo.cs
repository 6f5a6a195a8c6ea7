/*
 * ExcitingActivities describes one activity entry by type byte, name, icon and flag byte.
 * ExcitingActivityFreeNum pairs an activity type with a freeNum byte.
 */
using TaltaNex.Network;

public class ExcitingActivities
{
	[JR_Field(fieldIndex = 1)]
	public byte excitingType;
	[JR_Field(fieldIndex = 2)]
	public string excitingName;
	[JR_Field(fieldIndex = 3)]
	public short excitingIcon;
	[JR_Field(fieldIndex = 4)]
	public byte excitingFlag;
}

public class ExcitingActivityFreeNum
{
	[JR_Field(fieldIndex = 1)]
	public byte excitingType;
	[JR_Field(fieldIndex = 1)]
	public byte freeNum;
}
