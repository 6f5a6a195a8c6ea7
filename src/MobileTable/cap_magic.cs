/// <summary>
/// Data record of a magic entry's id, name, icon, type and description.
/// </summary>
public class cap_magic
{
	public int magic_id;

	public string magic_name;

	public int magic_icon;

	public int magic_type;

	public string magic_desc;
}
