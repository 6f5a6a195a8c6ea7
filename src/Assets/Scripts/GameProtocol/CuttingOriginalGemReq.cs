/*
 * Request 121154 sending originalGemType and cutting_type, both as single bytes.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121154, encrypt = true, autoRetry = false, waitResponse = true)]
public class CuttingOriginalGemReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public byte originalGemType;

	[JR_Field(fieldIndex = 21)]
	public byte cutting_type;

}
