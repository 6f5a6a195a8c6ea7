/// <summary>
/// Data record of one stage within instance_id: mode, type, name, level fields, boss and model ids,
/// and dropout_list kept as raw text.
/// </summary>
public class cap_instance_stage
{
	public int instance_id;

	public int stage_id;

	public int mode;

	public int stage_type;

	public string stage_name;

	public int player_min_level;

	public int physical_delta_value;

	public int stage_boss_level;

	public int stage_boss_icon;

	public int model_id;

	public string dropout_list;
}
