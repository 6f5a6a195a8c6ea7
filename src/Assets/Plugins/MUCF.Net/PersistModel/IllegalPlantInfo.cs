/*
 * Pairs a string player plant id with a reason byte.
 */
using TaltaNex.Network;

public class IllegalPlantInfo
{
	[JR_Field(fieldIndex = 1)]
	public string playerPlantId;
	[JR_Field(fieldIndex = 2)]
	public byte illegalReason;
}
