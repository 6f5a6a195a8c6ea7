/// <summary>
/// Data record pairing instance_id with its integer min_level.
/// </summary>
public class cap_instance
{
	public int instance_id;

	public int min_level;
}
