/*
 * Besides the day and the claim state, it carries the goods reference value, type byte, name,
 * count, big icon and description, indexed 3 to 8.
 */
using TaltaNex.Network;

/// <summary>
/// 新手引导每日奖励领取助手
/// </summary>
public class NoviceAwardGoods 
{
	/// <summary>
	/// 奖励日期
	/// </summary>
	[JR_Field(fieldIndex = 1)]
	public byte currentDay;
	/// <summary>
	/// 领取状态0--未领取1--已领取
	/// </summary>
	[JR_Field(fieldIndex = 2)]
	public byte awardGetState;
	
	[JR_Field(fieldIndex = 3)]
	public int goodsRefValue;
	
	[JR_Field(fieldIndex = 4)]
	public byte goodsType;
	
	[JR_Field(fieldIndex = 5)]
	public string goodsName;
	
	[JR_Field(fieldIndex = 6)]
	public int goodsNum;
	
	[JR_Field(fieldIndex = 7)]
	public short goodsBigIcon;
	
	[JR_Field(fieldIndex = 8)]
	public string goodsDesc;
}
