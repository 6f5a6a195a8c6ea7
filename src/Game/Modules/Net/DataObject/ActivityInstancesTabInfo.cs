/*
 * Heads a tab with four strings and a list of ActivityInstancesTabBasicInfo rows.
 */
using TaltaNex.Network;
using System.Collections.Generic;

public class ActivityInstancesTabInfo
{
	[JR_Field(fieldIndex=20)]
	public string tabId;
	[JR_Field(fieldIndex=21)]
	public string tabName;
	[JR_Field(fieldIndex=22)]
	public string instancesName;
	/// <summary>
	/// endTime is a string here, unlike the long endTime in ActivitiesInfo.
	/// </summary>
	[JR_Field(fieldIndex=23)]
	public string endTime;
	[JR_Field(fieldIndex=24)]
	public List<ActivityInstancesTabBasicInfo> activityInstancesTabBasicInfoList;

	public ActivityInstancesTabInfo()
	{
	}
}
