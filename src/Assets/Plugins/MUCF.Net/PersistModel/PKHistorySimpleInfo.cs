/*
 * One PK history row with a string record id, a grade byte, a name and a camp byte.
 */
using TaltaNex.Network;

public class PKHistorySimpleInfo
{
	[JR_Field(fieldIndex = 20)]
	public string record_id;
	[JR_Field(fieldIndex = 21)]
	public byte grade;
	[JR_Field(fieldIndex = 22)]
	public string niceName;	
	[JR_Field(fieldIndex = 23)]
	public byte camp;

}
