/// <summary>
/// Enums tied to outside ids: BUY_PHYSICAL is 2, and PAY_DIAMOND reuses DataConfig's diamond
/// balance type.
/// </summary>
public class ConstDefineManager
{
	//购买事件，同const_buy_event表的id
	public enum EBuyEvent
	{
		BUY_PHYSICAL = 2,
	}

	//支付方式，同DataConfig.BALANCE_TYPE_*
	public enum EPayType
	{
		PAY_DIAMOND = DataConfig.BALANCE_TYPE_DIAMOND,
	}
}
