/*
 * Forwards model-guide show and hide requests to the MainMenuSceneManager on the object named
 * SceneManager. When that object or component is not present in the current scene, both calls do
 * nothing. It keeps no state beyond its lazily created instance.
 */
using UnityEngine;

public class GuideModelManager
{
    public static GuideModelManager instance;
    public static GuideModelManager getInstance()
    {
        if (instance == null)
        {
            instance = new GuideModelManager();
        }
        return instance;
    }
    public void ShowModelGuide(Rect rect, int direction, string targetDesc)
    {
        GameObject sceneManagerObj = GameObject.Find("SceneManager");
        if (sceneManagerObj != null)
        {
            MainMenuSceneManager manager = sceneManagerObj.GetComponent<MainMenuSceneManager>();
            if (manager != null)
            {
                manager.ShowGuideModelArray(rect, direction, targetDesc);
            }
        }
    }
    public void HideModelGuide()
    {
        GameObject sceneManagerObj = GameObject.Find("SceneManager");
        if (sceneManagerObj != null)
        {
            MainMenuSceneManager manager = sceneManagerObj.GetComponent<MainMenuSceneManager>();
           if (manager != null)
            {
                manager.HideGuideModelArray();
            }
        }
    }

}
