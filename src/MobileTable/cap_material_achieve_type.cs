/// <summary>
/// Data record pairing material_id with an achieve_type held as a string.
/// </summary>
public class cap_material_achieve_type
{
	public int material_id;

	public string achieve_type;
}
