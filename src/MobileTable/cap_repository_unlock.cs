/// <summary>
/// Data record of the money and diamond unlock costs for a repo_type and grid_pos.
/// </summary>
public class cap_repository_unlock
{
	public int repo_type;

	public int grid_pos;

	public int money_cost;

	public int diamond_cost;
}
