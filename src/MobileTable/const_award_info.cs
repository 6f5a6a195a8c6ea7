/// <summary>
/// Data record of an award_id with its title and content strings.
/// </summary>
public class const_award_info
{
	public int award_id;

	public string award_title;

	public string award_content;
}
