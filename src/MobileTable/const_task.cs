/// <summary>
/// Table row for a task, with its type, instance group, instance, mode, stage and dialog.
/// </summary>
public class const_task
{
	public int task_id;

	public int task_type;

	public int instance_group_id;

	public int instance_id;

	public int instance_mode;

	public int stage_id;

	public int talk_type;

	public int dialog_id;
}
