/*
 * Holds a day number, a state byte and a list of CornucopiaGoods, tagged 0 to 2.
 */
using TaltaNex.Network;
using System.Collections.Generic;

public class BizDayGoods
{
	[JR_Field(fieldIndex=0)]
	public byte currentDay;
	[JR_Field(fieldIndex=1)]
	public byte awardState;
	[JR_Field(fieldIndex=2)]
	public List<CornucopiaGoods> goodsList;

	public BizDayGoods()
	{
	}
}
