/// <summary>
/// Data record of a plant's id, name, description, process values, family, attack fields and icon.
/// </summary>
public class cap_plant
{
	public int plant_id;

	public string plant_name;

	public string plant_desc;

	public int plant_process;

	public int family;

	public int attact_type;

	public int plant_icon;

	public int max_plant_process;

	public int attack_attibute;
}
