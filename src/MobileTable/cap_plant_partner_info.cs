/// <summary>
/// Data record tying plant_id to six partner_plant_id fields under a partner id, name and
/// description. It also has eight double-valued promote fields for hp, attacks, defenses, crit and
/// parries, and holds data only, with no methods.
/// </summary>
public class cap_plant_partner_info
{
	public int partner_id;

	public string partner_name;

	public string partner_desc;

	public int plant_id;

	public int partner_plant_id_1;

	public int partner_plant_id_2;

	public int partner_plant_id_3;

	public int partner_plant_id_4;

	public int partner_plant_id_5;

	public int partner_plant_id_6;

	public double hp_promote;

	public double physical_attack_promote;

	public double magic_attack_promote;

	public double physical_defense_promote;

	public double magic_defense_promote;

	public double crit_promote;

	public double magic_parry_promote;

	public double physical_parry_promote;
}
