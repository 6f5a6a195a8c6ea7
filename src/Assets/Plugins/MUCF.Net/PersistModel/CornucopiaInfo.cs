/*
 * Declares two types, both indexed from 0. CornucopiaGoods describes one goods item with id, name,
 * count, big icon and description. CornucopiaInfo describes one offer with an id, name, diamond
 * cost, description and a list of BizDayGoods entries.
 */
using TaltaNex.Network;
using System.Collections.Generic;

public class CornucopiaGoods
{
	[JR_Field(fieldIndex = 0)]
	public int goodsId;
	[JR_Field(fieldIndex = 1)]
	public string goodsName;
	[JR_Field(fieldIndex = 2)]
	public int goodsNum;
	[JR_Field(fieldIndex = 3)]
	public short goodsBigIcon;
	[JR_Field(fieldIndex = 4)]
	public string goodsDesc;
}

public class CornucopiaInfo
{
	[JR_Field(fieldIndex = 0)]
	public int cornucopiaId;
	[JR_Field(fieldIndex = 1)]
	public string cornucopiaName;
	[JR_Field(fieldIndex = 2)]
	public int diamondCost;
	[JR_Field(fieldIndex = 3)]
	public string cornucopiaDesc;
	[JR_Field(fieldIndex = 4)]
	public List<BizDayGoods> bizDayGoodsList;
}
