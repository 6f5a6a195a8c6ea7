/// <summary>
/// Direction codes 1 to 4, which UIGuideStepLayer maps to its top-left, bottom-left, bottom-right
/// and top-right arrows.
/// </summary>
public class GuideConfig
{
    public static int GUIDE_STEP_ARRAYT_TOP_LEFT = 1;
    public static int GUIDE_STEP_ARRAYT_BOTTOM_LEFT = 2;
    public static int GUIDE_STEP_ARRAYT_BOTTOM_RIGHT = 3;
    public static int GUIDE_STEP_ARRAYT_TOP_RIGHT = 4; 
}
