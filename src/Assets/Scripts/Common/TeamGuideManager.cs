/*
 * Keeps at most one team guide layer. ShowTeamGuide instantiates the prefab only if none exists,
 * so repeated calls leave the existing layer as it is; HideGuideStep destroys it and clears the
 * reference.
 */
using UnityEngine;

public class TeamGuideManager
{
    private UITeamGuideLayer m_teamGuideLayer;
    private static TeamGuideManager instance;
    public static TeamGuideManager getInstance()
    {
        if (instance == null)
        {
            instance = new TeamGuideManager();
        }

        return instance;
    }
    public void ShowTeamGuide()
    {
        if (m_teamGuideLayer == null)
        {
            GameObject teamGuideLayer = CommonFunc.CreateGameObjectByPath("Prefab/Common/Guide/UITeamGuideLayer", null, new UnityEngine.Vector3(100, 0, 0));
            m_teamGuideLayer = teamGuideLayer.gameObject.GetComponent<UITeamGuideLayer>();
        }
    }

    public void HideGuideStep()
    {
        if (m_teamGuideLayer)
        {
            m_teamGuideLayer.destroy();
            m_teamGuideLayer = null;
        }
    }
}
