/// <summary>
/// Data record of one dialog step: NPC id, name, position and content.
/// </summary>
public class const_dialog_content
{
	public int dialog_id;

	public int dialog_step;

	public int npc_id;

	public string npc_name;

	public int npc_pos;

	public string content;
}
