/*
 * Holds one entry's values as public fields, each tagged by JR_Field with an index; the entry sits
 * in ActivitiesTabInfo's list and itself holds a list of PrizeInfo.
 */
using TaltaNex.Network;
using System.Collections.Generic;

public class ActivitiesInfo
{
	[JR_Field(fieldIndex=20)]
	public int playerInfoId;
	[JR_Field(fieldIndex=21)]
	public int activitiesId;
	/// <summary>
	/// Index 22 is not used here; the tags run 20, 21, then 23 to 33.
	/// </summary>
	[JR_Field(fieldIndex=23)]
	public byte bizType;
	[JR_Field(fieldIndex=24)]
	public string activitiesName;
	[JR_Field(fieldIndex=25)]
	public short activitiesIcon;
	[JR_Field(fieldIndex=26)]
	public string activitiesDesc;
	[JR_Field(fieldIndex=27)]
	public long beginTime;
	[JR_Field(fieldIndex=28)]
	public long endTime;
	[JR_Field(fieldIndex=29)]
	public int currentProcess;
	[JR_Field(fieldIndex=30)]
	public int targetNum;
	[JR_Field(fieldIndex=31)]
	public int activitiesStatus;
	[JR_Field(fieldIndex=32)]
	public List<PrizeInfo> prizeInfoList;
	[JR_Field(fieldIndex=33)]
	public byte isReal;

	public ActivitiesInfo()
	{
	}
}
