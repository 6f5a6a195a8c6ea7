/// <summary>
/// Data record of a mix: source material, required count as text, destination id.
/// </summary>
public class cap_material_mix
{
	public int mix_id;

	public int src_material_id;

	public string src_material_require_num;

	public int dst_maerial_id;
}
