/// <summary>
/// Data record of a buy event's id, name, money and diamond costs, and extend_1.
/// </summary>
public class const_buy_event
{
	public int id;

	public string name;

	public int money_cost;

	public int diamond_cost;

	public int extend_1;
}
