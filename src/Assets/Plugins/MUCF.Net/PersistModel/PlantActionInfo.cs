/*
 * One action on a player plant, with a short action type and a weather id byte.
 */
using TaltaNex.Network;

public class PlantActionInfo
{
	[JR_Field(fieldIndex = 0)]
	public int playerPlantId;
	[JR_Field(fieldIndex = 1)]
	public short actionType;
	[JR_Field(fieldIndex = 2)]
	public byte weatherId;
}
