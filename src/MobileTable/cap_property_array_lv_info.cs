/// <summary>
/// Data record keyed by array_type and array_level, holding rate and probability doubles alongside
/// material, gold and diamond cost integers for an upgrade.
/// </summary>
public class cap_property_array_lv_info
{
	public int array_type;

	public int array_level;

	public double array_property_up_rate;

	public double array_lv_upgrade_probability;

	public int upgrade_level_material_id;

	public int upgrade_level_material_num;

	public int upgrade_level_gold_num;

	public int upgrade_extra_diamond_cost;

	public double upgrade_lv_add_extra_probability;
}
