/// <summary>
/// Data record linking task_id to guide_id and a scense string.
/// </summary>
public class const_task_dialogGuide
{
	public int task_id;

	public int guide_id;

	public string scense;
}
