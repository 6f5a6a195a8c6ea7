/// <summary>
/// Data record linking a guide_id to the following next_guid_id.
/// </summary>
public class cap_guide
{
	public int guide_id;

	public int next_guid_id;
}
