/// <summary>
/// Data record keyed by skill_id and skill_level, carrying seven double-valued combat stats and a
/// skill_desc text, with no methods.
/// </summary>
public class cap_const_skill_affect
{
	public int skill_id;

	public int skill_level;

	public double physical_attack;

	public double magic_attack;

	public double physical_defence;

	public double magic_defence;

	public double crit_probability;

	public double physical_parry_probability;

	public double magic_parry_probability;

	public string skill_desc;
}
