/// <summary>
/// Data record pairing a plant_id with a partner_id, with no behavior.
/// </summary>
public class const_evo_plant_partner
{
	public int plant_id;

	public int partner_id;
}
