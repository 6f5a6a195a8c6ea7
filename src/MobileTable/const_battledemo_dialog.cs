/// <summary>
/// Data record placing dialog_content_id at an appear phase, round and bg_id.
/// </summary>
public class const_battledemo_dialog
{
	public int demo_dialog_id;

	public int dialog_content_id;

	public int appear_phase;

	public int appear_round;

	public int bg_id;
}
