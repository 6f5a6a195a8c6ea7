/*
 * Pairs an int player plant id with an output name string.
 */
using TaltaNex.Network;

public class OutputInfo
{
	[JR_Field(fieldIndex = 0)]
	public	int playerPlantId;

	[JR_Field(fieldIndex = 1)]
	public string outputName;
}
