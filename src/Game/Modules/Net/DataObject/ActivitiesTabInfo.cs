/*
 * Groups a status, name and icon with a list of ActivitiesInfo entries, all as JR_Field-tagged
 * public fields.
 */
using TaltaNex.Network;
using System.Collections.Generic;

public class ActivitiesTabInfo
{
	[JR_Field(fieldIndex=20)]
	public byte status;
	[JR_Field(fieldIndex=21)]
	public string activitiesName;
	[JR_Field(fieldIndex=22)]
	public short activitiesIcon;
	[JR_Field(fieldIndex=23)]
	public List<ActivitiesInfo> activitiesInfoList;

	public ActivitiesTabInfo()
	{
	}
}
