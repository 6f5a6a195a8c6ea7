/*
 * Holds one row for ActivityInstancesTabInfo's list, mostly small integers, plus a list of
 * ActivityInstancesTabDropInfo entries; every field is public and tagged with a JR_Field index
 * from 20 to 27.
 */
using TaltaNex.Network;
using System.Collections.Generic;

public class ActivityInstancesTabBasicInfo
{
	[JR_Field(fieldIndex=20)]
	public int instancesId;
	[JR_Field(fieldIndex=21)]
	public byte instancesMode;
	[JR_Field(fieldIndex=22)]
	public byte instancesStageId;
	[JR_Field(fieldIndex=23)]
	public int fighting;
	[JR_Field(fieldIndex=24)]
	public byte consumePhysical;
	[JR_Field(fieldIndex=25)]
	public short challengeNum;
	[JR_Field(fieldIndex=26)]
	public short stageBossIcon;
	[JR_Field(fieldIndex=27)]
	public List<ActivityInstancesTabDropInfo> activityInstancesTabDropInfo;

	public ActivityInstancesTabBasicInfo()
	{
	}
}
