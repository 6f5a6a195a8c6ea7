//聚宝盆每日奖励的显示方式：选择聚宝盆、领取聚宝盆
public enum DetailType
{
	/// <summary>
	/// Values follow declaration order: chooseTreasure is 0 and the default, and getTreasure is 1.
	/// </summary>
	chooseTreasure,
	getTreasure,
}
