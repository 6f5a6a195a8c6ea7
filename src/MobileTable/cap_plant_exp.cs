/// <summary>
/// Data record giving a level its exp_start and exp_end integer bounds.
/// </summary>
public class cap_plant_exp
{
	public int level;

	public int exp_start;

	public int exp_end;
}
