/// <summary>
/// Data record of a function id, description, limit_guide_id and two tip strings.
/// </summary>
public class const_function_limit
{
	public int function_id;

	public string function_description;

	public int limit_guide_id;

	public string unavailable_tip;

	public string available_tip;
}
