/// <summary>
/// Data record of a guide step's show and click rects, direction and endToMainMenuScene.
/// </summary>
public class const_guide_step
{
	public int guideStepId;

	public string showRect;

	public string clickRect;

	public int direction;

	public int endToMainMenuScene;
}
