//剩余时间的天、时、分、秒
public class LeftTime
{
	/// <summary>
	/// The defaults give an all-zero display, with day unpadded and the others as two digits.
	/// </summary>
	public string day = "0";
	public string hour = "00";
	public string minute = "00";
	public string second = "00";
}
