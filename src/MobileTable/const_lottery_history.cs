/// <summary>
/// Data record of a user_id with a lottery item name and count.
/// </summary>
public class const_lottery_history
{
	public int user_id;

	public string lottery_item_name;

	public int lottery_item_num;
}
