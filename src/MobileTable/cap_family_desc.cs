/// <summary>
/// Data record pairing an integer family_id with its family_desc string.
/// </summary>
public class cap_family_desc
{
	public int family_id;

	public string family_desc;
}
