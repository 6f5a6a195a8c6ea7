/*
 * Places a guide marker that follows a target in the 3D scene. SetInfo instantiates the given
 * prefab under parent and attaches a UIFollowTarget that tracks the target through the world and
 * UI cameras, using an offset taken from rect. It then sets the marker's arrow direction, and for
 * some target descriptions turns the world camera so the target comes into view.
 */
using UnityEngine;

public class GuideModelAnchor : MonoBehaviour
{
    public string m_GuideModelPrefabPath;
    // Use this for initialization
    void Start()
    {

    }

    public void SetInfo(string m_GuideModelPrefabPath, Transform parent, Rect rect, int direction,
        string targetDesc, Transform target, Camera camera,Camera worldCamera)
    {
        GameObject guideModelObj = CommonFunc.CreateGameObjectByPath(m_GuideModelPrefabPath, parent, new Vector3(0, 0, 0));
        // The rect fields are reused as a 3D offset: x and y stay x and y, width becomes z, and
        // height is not used.
        Vector3 pos = new Vector3(rect.x, rect.y, rect.width);
        
        UIFollowTarget followTarget = guideModelObj.AddComponent<UIFollowTarget>();
        followTarget.target = target;
        followTarget.uiCamera = camera;
        followTarget.gameCamera = worldCamera;
        followTarget.setWorldOffset(pos);

        UIGuideModelItem guideItem = guideModelObj.GetComponent<UIGuideModelItem>();
        guideItem.SetInfo(direction);
        // These branches need an object named FingerGesture carrying a MainMenuRotate. The camera
        // orbits its rotate centre about the vertical axis, by 30 degrees for gold and 10 for
        // instance or petshop, and the stored angle is set to the same value.
        if (targetDesc == "gold")
        {
            GameObject OffSetObj = GameObject.Find("FingerGesture");
            MainMenuRotate rotateScript = OffSetObj.GetComponent<MainMenuRotate>();
            worldCamera.transform.RotateAround(rotateScript.RoundCenter.position, Vector3.up, 30f);
            rotateScript.m_CurrectAngle = 30.0f;
        }
        else if (targetDesc == "instance")
        {
            GameObject OffSetObj = GameObject.Find("FingerGesture");
            MainMenuRotate rotateScript = OffSetObj.GetComponent<MainMenuRotate>();
            worldCamera.transform.RotateAround(rotateScript.RoundCenter.position, Vector3.up, 10f);
            rotateScript.m_CurrectAngle = 10.0f;
        }
        else if (targetDesc == "petshop")
        {
            GameObject OffSetObj = GameObject.Find("FingerGesture");
            MainMenuRotate rotateScript = OffSetObj.GetComponent<MainMenuRotate>();
            worldCamera.transform.RotateAround(rotateScript.RoundCenter.position, Vector3.up, 10f);
            rotateScript.m_CurrectAngle = 10.0f;
        }
        
        UIAnchor anchor = guideModelObj.GetComponent<UIAnchor>();
        anchor.uiCamera = camera;
    }
}
