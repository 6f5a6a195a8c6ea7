/*
 * Pairs a plant id with its first receive time, kept as a string rather than a number.
 */
using TaltaNex.Network;

public class HandBookInfo
{
	[JR_Field(fieldIndex = 0)]
	public int plantId;
	[JR_Field(fieldIndex = 1)]
	public string firstReceiveTime;
}
