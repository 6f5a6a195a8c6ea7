/// <summary>
/// Data record placing a plant, with name, icon and minimum level, at roadmap_index.
/// </summary>
public class const_evolution_roadmap
{
	public int roadmap_id;

	public int plant_id;

	public string plant_name;

	public int plant_icon;

	public int min_plant_level;

	public int roadmap_index;
}
