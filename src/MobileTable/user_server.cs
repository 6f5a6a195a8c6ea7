/// <summary>
/// Row that pairs a third_part_id with a zone_id.
/// </summary>
public class user_server
{
	public string third_part_id;

	public int zone_id;
}
