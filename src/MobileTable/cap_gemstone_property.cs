/// <summary>
/// Data record keyed by gem_id and gem_level, holding six double stats and a property_desc.
/// </summary>
public class cap_gemstone_property
{
	public int gem_id;

	public int gem_level;

	public double hp;

	public double attack;

	public double defense;

	public double crit;

	public double magic_parry;

	public double physical_parry;

	public string property_desc;
}
