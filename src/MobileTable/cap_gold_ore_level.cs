/// <summary>
/// Data record of per-level integers: upgrade time, cost, add_money and exploit_cd_time.
/// </summary>
public class cap_gold_ore_level
{
	public int level;

	public int level_up_need_time;

	public int need_money;

	public int add_money;

	public int exploit_cd_time;
}
