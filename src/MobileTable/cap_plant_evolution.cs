/// <summary>
/// Data record mapping src_plant_id to dst_plant_id, alongside a min_plant_level.
/// </summary>
public class cap_plant_evolution
{
	public int plant_evolution_id;

	public int src_plant_id;

	public int min_plant_level;

	public int dst_plant_id;
}
