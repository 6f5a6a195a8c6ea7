/*
 * Has the same fields as ChargeInfo plus thirdProductId, but its JR_Field indexes run 0 to 5
 * instead of from 20.
 */
using TaltaNex.Network;

public class ChannelChargeInfo
{
	[JR_Field(fieldIndex=0)]
	public int iconId;
	[JR_Field(fieldIndex=1)]
	public int moneyRMB;
	[JR_Field(fieldIndex=2)]
	public int diamond;
	[JR_Field(fieldIndex=3)]
	public byte discount;
	[JR_Field(fieldIndex=4)]
	public int thirdProductId;
	[JR_Field(fieldIndex=5)]
	public string Reserved1;

	public ChannelChargeInfo()
	{
	}
}
