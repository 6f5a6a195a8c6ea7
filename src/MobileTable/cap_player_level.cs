/// <summary>
/// Data record giving a player level its exp_begin and exp_end bounds.
/// </summary>
public class cap_player_level
{
	public int level;

	public int exp_begin;

	public int exp_end;
}
