/// <summary>
/// Data record of a skill level's player level, money, diamond and material requirements.
/// </summary>
public class cap_plant_skill_study
{
	public int skill_id;

	public int skill_level;

	public int study_player_min_level;

	public int money_cost;

	public int diamond_cost;

	public int material_id;

	public int material_num;
}
