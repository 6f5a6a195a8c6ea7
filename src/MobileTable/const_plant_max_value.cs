/// <summary>
/// Row holding a plant_id and its maximum attack, hp, defense and rate values; three of the values
/// are floats and the rest are ints.
/// </summary>
public class const_plant_max_value
{
	public int plant_id;

	public int max_attact;

	public int max_hp;

	public float max_physical_shove;

	public float max_critical_strikeRate;

	public int max_physical_defense;

	public int max_magic_defense;

	public float max_magic_shove;
}
