/*
 * Reply with code 221603 that returns a TimingOperInfo list, a short vipLevel, a byte effective
 * and a doubleDiamondInfo string, as fields 21 to 24.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 221603, encrypt = true, autoRetry = true, waitResponse = true)]
public class TimingOperateResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 21)]
	public List<TimingOperInfo> timingOperInfoList;

	[JR_Field(fieldIndex = 22)]
	public short vipLevel;

	[JR_Field(fieldIndex = 23)]
	public byte effective;

	[JR_Field(fieldIndex = 24)]
	public string doubleDiamondInfo;

}
