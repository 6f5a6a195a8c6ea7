/// <summary>
/// Data record of a skill's id, name, type, nature, family, target, description, icon and damage
/// type.
/// </summary>
public class cap_plant_skill
{
	public int skill_id;

	public string skill_name;

	public int skill_type;

	public int skill_nature;

	public int family;

	public int skill_affect_target;

	public string skill_desc;

	public int skill_icon;

	public int skill_damage_type;
}
