//系统礼包状态，0为已领取
public enum SystemGiftState
{
	/// <summary>
	/// Zero is the enum's default, so an unset value reads as this.
	/// </summary>
	SYSTEM_GIFT_STATE_HAVE_RECEIVE = 0,
}
