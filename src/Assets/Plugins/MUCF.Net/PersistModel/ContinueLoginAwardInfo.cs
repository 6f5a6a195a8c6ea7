/*
 * Pairs a day count held in a byte with one PrizeInfo.
 */
using TaltaNex.Network;

public class ContinueLoginAwardInfo
{
	[JR_Field(fieldIndex = 0)]
	public byte days;
	[JR_Field(fieldIndex = 1)]
	public PrizeInfo prizeInfo;
}
