/// <summary>
/// Data record of a material's id, name, icon, description, pay type and amount.
/// </summary>
public class cap_material
{
	public int material_id;

	public string material_name;

	public int material_icon;

	public string material_desc;

	public int material_pay_type;

	public int material_pay_num;
}
