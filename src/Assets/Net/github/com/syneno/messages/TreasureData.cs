/*
 * Treasure activity state; active 0 means closed, 1 open for purchase, and 2 is set after buying.
 */
using System.Collections.Generic;

public class TreasureData
{
	public byte active;
	public int purchasedCornucopia;
	public long cornucopiaStartTime;
	public long cornucopiaEndTime;
	public long awardExpireTime;
	public List<CornucopiaInfo> cornucopiaList;
}
