/// <summary>
/// Data record of showRect and guideTargetDes strings with a direction integer.
/// </summary>
public class const_guide_model
{
	public int modelGuideId;

	public string showRect;

	public string guideTargetDes;

	public int direction;
}
