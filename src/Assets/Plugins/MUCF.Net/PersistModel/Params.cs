/*
 * A string Key with its string Value, indexed 1 and 2.
 */
using TaltaNex.Network;

public class Params
{
	[JR_Field(fieldIndex = 1)]
	public string Key;
	[JR_Field(fieldIndex = 2)]
	public string Value;
}
