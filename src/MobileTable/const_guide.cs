/// <summary>
/// Data record of a guide step's method, methodId and iIsBeginFromMain integers.
/// </summary>
public class const_guide
{
	public int guide_id;

	public int step;

	public int method;

	public int methodId;

	public int iIsBeginFromMain;
}
