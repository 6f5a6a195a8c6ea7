/*
 * Request with code 121152 that sends one playerGemId string and a SimpleString list of gems to
 * mix, as fields 21 and 22.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 121152, encrypt = true, autoRetry = false, waitResponse = true)]
public class UpgradePlayerGemReq : RequestHead
{
	[JR_Field(fieldIndex = 21)]
	public string playerGemId;

	[JR_Field(fieldIndex = 22)]
	public List<SimpleString> mixPlayerGemInfoList;

}
