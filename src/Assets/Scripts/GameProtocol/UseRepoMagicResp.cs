/*
 * Reply with code 221105 that returns a magicAffectDesc string as field 21.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 221105, encrypt = true, autoRetry = false, waitResponse = true)]
public class UseRepoMagicResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 21)]
	public string magicAffectDesc;

}
