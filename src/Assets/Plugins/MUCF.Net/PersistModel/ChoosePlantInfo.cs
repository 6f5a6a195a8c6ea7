/*
 * One selectable plant entry with id, name, icon id, attack type, family and description, indexed
 * 1 to 6.
 */
using TaltaNex.Network;

public class ChoosePlantInfo
{
	[JR_Field(fieldIndex = 1)]
	public int plantId;
	[JR_Field(fieldIndex = 2)]
	public string plantName;
	[JR_Field(fieldIndex = 3)]
	public short plantIconId;
	[JR_Field(fieldIndex = 4)]
	public byte attactType;
	[JR_Field(fieldIndex = 5)]
	public byte family;
	[JR_Field(fieldIndex = 6)]
	public string plantDesc;
}
