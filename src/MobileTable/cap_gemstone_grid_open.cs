/// <summary>
/// Data record of grid_id with its plant_level, diamond and material requirements.
/// </summary>
public class cap_gemstone_grid_open
{
	public int grid_id;

	public int plant_level;

	public int cost_diamond;

	public int material_id;

	public int material_num;
}
