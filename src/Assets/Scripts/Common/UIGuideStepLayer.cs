/*
 * Shows one click step of the guide. SetInfo turns on one of four corner arrows and a click
 * rectangle, placed either from configured rect strings or, when showRect is "0", at a
 * GuideClickObject in the 3D scene whose stepId matches GuideManager's current step. OnFinger
 * raycasts through the stored cameras; when the hit is that step's object, it removes this layer
 * and then either forwards OnClick to the object or loads MainMenuScene. The layer registers with
 * LayerManager on Start and unregisters in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGuideStepLayer : MonoBehaviour
{
    /// <summary>
    /// Cameras handed over by GuideManager, searched for guide objects and used for click raycasts;
    /// null entries are skipped in both places.
    /// </summary>
    private List<Camera> m_cameraList;
    public GameObject m_clickRect;
    public GameObject m_angle1;
    public GameObject m_angle2;
    public GameObject m_angle3;
    public GameObject m_angle4;
    /// <summary>
    /// The arrow turned on by the last direction shown, which SetInfo then moves into place.
    /// </summary>
    private GameObject showAngle;
    public int xOffset = 10;
    public int yOffset = 10;
    /// <summary>
    /// A non-zero value sends a matched click to MainMenuScene instead of forwarding OnClick.
    /// </summary>
    private int m_endToMainMenuScene;
    /// <summary>
    /// UI camera that turns a found object's screen point back into a world position for the arrow.
    /// </summary>
    public Camera m_camera;

    // Use this for initialization
	public void Start () {
        LayerManager.getInstance().addSpecialLayer(gameObject);
	}
   
    public void DisableAllTip()
    {
        m_angle1.gameObject.SetActive(false);
        m_angle2.gameObject.SetActive(false);
        m_angle3.gameObject.SetActive(false);
        m_angle4.gameObject.SetActive(false);
    }

    void ShowTopLeft()
    {
        m_angle1.gameObject.SetActive(true);
        showAngle = m_angle1;
    }
    void ShowTopRight()
    {
        m_angle4.gameObject.SetActive(true);
        showAngle = m_angle4;
    }
    void ShowBottomRight()
    {
        m_angle3.gameObject.SetActive(true);
        showAngle = m_angle3;
    }
    void ShowBottomLeft()
    {
        m_angle2.gameObject.SetActive(true);
        showAngle = m_angle2;
    }

    /// <summary>
    /// 1, 2 and 3 pick top left, bottom left and bottom right; every other value reaching here gets
    /// top right.
    /// </summary>
    void ShowGuideStepLayerTipByDirection(int dialogDirection)
    {
        if (dialogDirection == GuideConfig.GUIDE_STEP_ARRAYT_TOP_LEFT)
        {
            ShowTopLeft();
        }
        else if (dialogDirection == GuideConfig.GUIDE_STEP_ARRAYT_BOTTOM_LEFT)
        {
            ShowBottomLeft();
        }
        else if (dialogDirection == GuideConfig.GUIDE_STEP_ARRAYT_BOTTOM_RIGHT)
        {
            ShowBottomRight();
        }
        else
        {
            ShowTopRight();
        }
      
    }
    /// <summary>
    /// Returns the screen point of the first GuideClickObject for the current step, searching the
    /// cameras in list order. A BoxCollider on the object supplies the click size and shifts the
    /// point by its centre, scaled by screen size over 800x480; on a 1600-pixel-wide screen, a
    /// centre x of 10 moves the point 20 pixels. With no match it logs an error and returns the
    /// origin.
    /// </summary>
    Vector3 FindGuideObject(int direction,ref Rect clickRect)
    {
        int stepId = GuideManager.getInstance().GetGuideStepId();
        foreach (Camera camera in m_cameraList)
        {
            if (camera == null)
            {
                continue;
            }
            GuideClickObject[] objArray = camera.GetComponentsInChildren<GuideClickObject>();
            if (objArray != null && objArray.Length > 0)
            {
                foreach (GuideClickObject obj in objArray)
                {
                    if (obj.stepId == stepId)
                    {
                        Vector3 point = camera.WorldToScreenPoint(obj.transform.position);
                        BoxCollider collider = obj.GetComponent<BoxCollider>();
                        if (collider != null)
                        {
                            clickRect.width = collider.size.x;
                            clickRect.height = collider.size.y;
                            point = new Vector3(point.x + collider.center.x*Screen.width/800, point.y + collider.center.y*Screen.height/480, point.z);

                        }
                        return point;
                    }
                }
            }
        }
        Debug.LogError("can not find stepId object [" + stepId + "]");
        return new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Accepts "x,y" or "x,y,w,h" and shifts x and y by (-400, -240), so "500,300,80,40" gives
    /// (100, 60, 80, 40). A failure partway keeps the fields parsed so far, skips the shift and is
    /// only logged.
    /// </summary>
    Rect ParseStringRect(string rect)
    {
        Rect value = new Rect(0f,0f,0f,0f);
        string[] valueArray = rect.Split(new char[]{','});
        try
        {

            value.x = float.Parse(valueArray[0]);
            value.y = float.Parse(valueArray[1]);
            if (valueArray.Length > 2)
            {
                value.width = float.Parse(valueArray[2]);
                value.height = float.Parse(valueArray[3]);
            }
            value.x = value.x - 400f;
            value.y = value.y - 240f;
            
        }
        catch (Exception ex)
        {
            Debug.Log("@#@#@#@#@#@#you string format is error" + rect + ex.Message);
        }
        return value;
    }

    void SetClickRect(Rect rect)
    {
        m_clickRect.transform.localPosition = new Vector3(rect.x, rect.y, m_clickRect.transform.localPosition.z);
        m_clickRect.transform.localScale = new Vector3(rect.width, rect.height, m_clickRect.transform.localScale.z);
    }
    public void SetInfo(string showRect,string clickRect,List<Camera> cameraList,int dialogDirection,int endToMainMenuScene)
    {
        m_endToMainMenuScene = endToMainMenuScene;
        m_cameraList = cameraList;
        DisableAllTip();
        // A direction of 0 leaves every arrow hidden and the click rect where it was.
        if (dialogDirection != 0)
        {
            ShowGuideStepLayerTipByDirection(dialogDirection);
            // "0" means locating the target object in the scene instead of using configured rects.
            if (showRect == "0")
            {
                Rect clickRect2 = new Rect(0, 0, 0, 0);
                UnityEngine.Vector3 pos = FindGuideObject(dialogDirection, ref clickRect2);
                // The arrow is moved in world space and its localPosition read back, which gives
                // the click rect the arrow's coordinates within the layer.
                showAngle.transform.position = m_camera.ScreenToWorldPoint(pos);
                
                clickRect2.x = showAngle.transform.localPosition.x;
                clickRect2.y = showAngle.transform.localPosition.y;
                // A missing collider or one with zero size falls back to a 90 by 90 click area.
                if (clickRect2.width == 0f || clickRect2.height == 0f)
                {
                    clickRect2.width = 90;
                    clickRect2.height = 90;
                }
                SetClickRect(clickRect2);
            
            }
            else
            {
                // Both strings go through the same parse, so both end up in the same shifted
                // coordinates.
                Rect clickrcet = ParseStringRect(clickRect);
                Rect rect = ParseStringRect(showRect);
                SetClickRect(clickrcet);
                showAngle.transform.localPosition = new Vector3(rect.x, rect.y, 0);
            }
        }
    }

    void OnDestroy()
    {
        LayerManager.removeSpecialLayer(gameObject);
    }
    public void destroy()
    {
        Destroy(gameObject);
    }
    void OnFinger(GameObject item)
    {
        // Touches are ignored while the current UI camera's depth is above
        // LayerManager.Min_Top_Special_Camera.
        if (UICamera.mainCamera != null &&
            UICamera.mainCamera.depth > LayerManager.Min_Top_Special_Camera)
        {
            return;
        }
        for (int i = 0; i< m_cameraList.Count; ++i)
        {
            if (m_cameraList[i] == null)
            {
                continue;
            }
            // The ray follows the mouse position, not the item argument. The first camera whose
            // ray hits any collider ends the search, whether or not the hit is a guide object.
            Ray ray = m_cameraList[i].ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit)) 
            {
                GuideClickObject clickObject = hit.collider.gameObject.GetComponent<GuideClickObject>();
                if (clickObject != null)
                {
                    if (clickObject.stepId == GuideManager.getInstance().GetGuideStepId())
                    {
                        // The step layer is released before the click is forwarded, so a step
                        // shown by the OnClick handler gets a newly created layer instead of this
                        // one, which is being destroyed.
                        GuideStepManager.getInstance().DestroyGuideStep();
                        if (m_endToMainMenuScene == 0)
                        {
                            hit.collider.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        { 
                            CommonFunc.LoadNewLevel("MainMenuScene");
                        }
                    }
                    // Runs for any hit guide object, matched or not, and ends the guide when the
                    // current step has no entries.
                    GuideStepManager.getInstance().CheckGuideEnd();
                }
                return;
            }
        }
    } 
}
