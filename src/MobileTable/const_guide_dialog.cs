/// <summary>
/// Data record of a guide dialog line: NPC id, position, step, content, name.
/// </summary>
public class const_guide_dialog
{
	public int dialog_id;

	public int npc_id;

	public int npc_pos;

	public int step;

	public string content;

	public string npc_name;
}
