/*
 * Paged rank request in which pageNo and pageSize are single bytes, so each stays within 0 to 255.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121304, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetCaveRankReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public byte pageNo;

	[JR_Field(fieldIndex = 21)]
	public byte pageSize;

}
