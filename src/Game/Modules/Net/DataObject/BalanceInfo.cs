/*
 * Pairs a byte type with an unsigned balance tagged from index 0, so the balance cannot be
 * negative.
 */
using TaltaNex.Network;

public class BalanceInfo
{
	[JR_Field(fieldIndex=0)]
	public byte balanceType;
	[JR_Field(fieldIndex=1)]
	public uint balance;

	public BalanceInfo()
	{
	}
}
