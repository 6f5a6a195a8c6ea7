/// <summary>
/// Table row giving the minimum charge for one VIP level.
/// </summary>
public class const_vip_level_charge
{
	public int vip_level;

	public int min_charge;
}
