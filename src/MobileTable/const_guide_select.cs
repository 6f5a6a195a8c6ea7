/// <summary>
/// Data record pairing guideSelectId with a showRect string.
/// </summary>
public class const_guide_select
{
	public int guideSelectId;

	public string showRect;
}
