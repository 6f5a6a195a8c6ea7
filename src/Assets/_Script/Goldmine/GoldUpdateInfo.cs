/// <summary>
/// Plain holder of four integers: a result code, a level and two money amounts.
/// </summary>
public class GoldUpdateInfo
{
	public int resultCode;
	public int level;
	public int needMoney;
	public int addMoney;
}
