/// <summary>
/// Carries a single integer plant id as its only public field.
/// </summary>
public class ModelLoadInfo
{
	public int plantId;
}
