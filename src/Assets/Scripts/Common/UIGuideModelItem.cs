/*
 * Adds the finger-click prefab for one of four directions as a child of this object.
 */
using UnityEngine;

public class UIGuideModelItem : MonoBehaviour
{
    public void SetInfo(int direction)
    {
        // Directions 1 to 4 pick GuideStepClick1 to GuideStepClick4 and any other value adds
        // nothing. Each call adds a new child without removing earlier ones.
        if (direction == 1)
        {
            CommonFunc.CreateGameObjectByPath("Prefab/Common/Guide/GuideStepClick1", gameObject.transform, new UnityEngine.Vector3(0, 0, 0));
        }
        else if (direction == 2)
        {
            CommonFunc.CreateGameObjectByPath("Prefab/Common/Guide/GuideStepClick2", gameObject.transform, new UnityEngine.Vector3(0, 0, 0));

        }
        else if (direction == 3)
        {
            CommonFunc.CreateGameObjectByPath("Prefab/Common/Guide/GuideStepClick3", gameObject.transform, new UnityEngine.Vector3(0, 0, 0));

        }
        else if (direction == 4)
        {
            CommonFunc.CreateGameObjectByPath("Prefab/Common/Guide/GuideStepClick4", gameObject.transform, new UnityEngine.Vector3(0, 0, 0));
        }
    }
}
