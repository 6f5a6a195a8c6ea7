/// <summary>
/// Data record giving a process value its min_level and max_level range.
/// </summary>
public class const_evolution_level
{
	public int process;

	public int min_level;

	public int max_level;
}
