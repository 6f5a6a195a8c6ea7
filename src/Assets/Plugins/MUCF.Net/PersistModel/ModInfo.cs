/*
 * Two fields make up the mod entry: a string at index 1 and an int at index 2.
 */
using TaltaNex.Network;

public class ModInfo
{	
	//mod名
	[JR_Field(fieldIndex = 1)]
	public string identify;
	//mod版本
	[JR_Field(fieldIndex = 2)]
	public int modVer;
}
