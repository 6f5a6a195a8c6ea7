/// <summary>
/// Table row linking a property_id to an instance, a stage and tip text.
/// </summary>
public class const_property_limit
{
	public int property_id;

	public int property_instance;

	public int property_stage;

	public string property_tip;
}
