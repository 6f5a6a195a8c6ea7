/*
 * Owns the single click-step layer. ShowGuideStep creates it from its prefab only when none exists
 * and then reconfigures it, so consecutive steps reuse one layer until DestroyGuideStep removes
 * it. The two check methods end the guide in GuideManager when the current or the next step has no
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuideStepManager {
    private UIGuideStepLayer m_guideStepLayer;
    private static GuideStepManager instance;
    public static GuideStepManager getInstance()
    {
        if (instance == null)
        {
            instance = new GuideStepManager();
        }

        return instance;
    }
    public void ShowGuideStep(string showRect, string clickRect, List<Camera> cameraList, int dialogDirection, int endToMainMenuScene)
    {
        if (m_guideStepLayer == null)
        {
            GameObject talkObj = CommonFunc.CreateGameObjectByPath("Prefab/Common/Guide/UIGuideStepLayer", null, new UnityEngine.Vector3(100, 0, 0));
            m_guideStepLayer = talkObj.gameObject.GetComponent<UIGuideStepLayer>();
        }
        m_guideStepLayer.SetInfo(showRect,clickRect,cameraList, dialogDirection,endToMainMenuScene);
    }

    public void CheckGuideEnd()
    {
        if (GuideManager.getInstance().StepIsOver())
        {
            GuideManager.getInstance().EndGuid();
        }
    }

    public void CheckNextGuideEnd()
    {
        if (GuideManager.getInstance().NextStepIsOver())
        {
            GuideManager.getInstance().EndGuid();
        }
    }

    public void DestroyGuideStep()
    {
        // Uses Unity's object test, so a layer the engine has already destroyed also counts as
        // absent.
        if (m_guideStepLayer)
        {
            m_guideStepLayer.destroy();
            m_guideStepLayer = null;
        }
    }
}
