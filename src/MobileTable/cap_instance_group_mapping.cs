/// <summary>
/// Data record linking one group_id to one instance_id, with no behavior.
/// </summary>
public class cap_instance_group_mapping
{
	public int group_id;

	public int instance_id;
}
