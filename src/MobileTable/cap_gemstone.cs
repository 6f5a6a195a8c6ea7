/// <summary>
/// Data record of a gem's id, type, quality, name, icon, description and exp.
/// </summary>
public class cap_gemstone
{
	public int gem_id;

	public int gem_type;

	public int gem_quality;

	public string gem_name;

	public int gem_icon;

	public string gem_desc;

	public int exp;
}
