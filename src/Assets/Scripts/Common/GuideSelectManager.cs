/// <summary>
/// Holds at most one select highlight. ShowSelect hides any current highlight, instantiates the
/// UIGuideSelect prefab and passes it the rectangle. HideSelect destroys the highlight and clears
/// the reference, so later hide calls do nothing.
/// </summary>
public class GuideSelectManager {
    public static GuideSelectManager instance;
    public static GuideSelectManager getInstance()
    {
        if (instance == null)
        {
            instance = new GuideSelectManager();
        }

        return instance;
    }
    private UIGuideSelectLayer m_guideSelectLayer;
    public void HideSelect()
    {
        if (m_guideSelectLayer != null)
        {
            m_guideSelectLayer.Destroy();
            m_guideSelectLayer = null;
        }
    }

    public void ShowSelect(float x, float y, float width, float height)
    {
        HideSelect();
        UnityEngine.GameObject talkObj = CommonFunc.CreateGameObjectByPath("Prefab/Common/Guide/UIGuideSelect", null, new UnityEngine.Vector3(0, 0, 0));
        m_guideSelectLayer = talkObj.GetComponent<UIGuideSelectLayer>();
        m_guideSelectLayer.SetInfo(x, y, width, height);
    }
}
