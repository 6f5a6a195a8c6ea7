/*
 * Reply with code 221044 that returns a list of BalanceInfo entries as field 20.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 221044, encrypt = true, autoRetry = false, waitResponse = true)]
public class UpgradeGoldAltarResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public List<BalanceInfo> balanceInfo;

}
