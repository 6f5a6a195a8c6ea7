/// <summary>
/// Holds HotSaleLevel, whose single member MIDDLE has the value 1.
/// </summary>
public class CommonDefine
{
	//热卖程度
	public enum HotSaleLevel
	{
		MIDDLE = 1,
	}
}
