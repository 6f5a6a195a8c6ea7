/*
 * One package with id, name, short icon id, quality byte and description, indexed 0 to 4.
 */
using TaltaNex.Network;

public class PackageInfo
{
	[JR_Field(fieldIndex = 0)]
	public int packageId;
	[JR_Field(fieldIndex = 1)]
	public string packageName;
	[JR_Field(fieldIndex = 2)]
	public short packageIconId;
	[JR_Field(fieldIndex = 3)]
	public byte quality;
	[JR_Field(fieldIndex = 4)]
	public string packageDesc;
}
