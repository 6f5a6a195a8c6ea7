/*
 * One day's PK totals: active and passive rounds, win, loss and equal rounds, exp gained, the
 * DailyFisrtRank value and the current rank.
 */
using TaltaNex.Network;

public class PVPDailyAggregate
{
	[JR_Field(fieldIndex = 1)]
	public int activePkRound;
	[JR_Field(fieldIndex = 2)]
	public int passivePkRound;
	[JR_Field(fieldIndex = 3)]
	public int winRound;
	[JR_Field(fieldIndex = 4)]
	public int loseRound;
	[JR_Field(fieldIndex = 5)]
	public int equalRound;
	[JR_Field(fieldIndex = 6)]
	public int deltaExp;
	[JR_Field(fieldIndex = 7)]
	public int DailyFisrtRank;
	[JR_Field(fieldIndex = 8)]
	public int currentRank;
}
