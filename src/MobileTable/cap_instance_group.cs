/// <summary>
/// Data record of a group's id, name, player_min_level and integer is_open field.
/// </summary>
public class cap_instance_group
{
	public int group_id;

	public string group_name;

	public int player_min_level;

	public int is_open;
}
