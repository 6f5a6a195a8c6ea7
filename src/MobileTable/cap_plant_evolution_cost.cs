/// <summary>
/// Data record of one cost entry for plant_evolution_id: type, reference id and count.
/// </summary>
public class cap_plant_evolution_cost
{
	public int plant_evolution_id;

	public int consume_type;

	public int consume_ref_id;

	public int consume_num;
}
