/// <summary>
/// Table row that pairs a tip_id with its tip text.
/// </summary>
public class const_tip_content
{
	public int tip_id;

	public string tip_content;
}
