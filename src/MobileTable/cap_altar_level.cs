/// <summary>
/// Plain data record of level, level_up_need_time and need_money integers.
/// </summary>
public class cap_altar_level
{
	public int level;

	public int level_up_need_time;

	public int need_money;
}
