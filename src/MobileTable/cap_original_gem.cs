/// <summary>
/// Data record of a gem type with next_gem_rate, next and return types, cost and name.
/// </summary>
public class cap_original_gem
{
	public int original_gem_type;

	public double next_gem_rate;

	public int next_gem_type;

	public int return_gem_type;

	public int cost_currency;

	public string original_gem_name;
}
