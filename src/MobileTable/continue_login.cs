/// <summary>
/// Table row naming the prize and its count for one login day.
/// </summary>
public class continue_login
{
	public int day_id;

	public string prize_name;

	public int prize_num;
}
