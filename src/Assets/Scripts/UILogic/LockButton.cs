/*
 * Provides a two-position slide switch whose foreground knob moves horizontally inside a
 * background sprite. A press or drag is raycast onto the widget's plane and mapped from local x to
 * indicatorPos, a value from 0 to 1. On release the knob snaps to 0 (open) or 1 (closed), and
 * callbackName is sent to target with isOpen. Start derives the travel range from both sprites'
 * bounds. ForceUpdate, run whenever the position is marked dirty, places the knob.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LockButton : MonoBehaviour
{
    // backgroud, foregorud, indicator
    public UISprite background;
    public UISprite foreground;

    /// <summary>
    /// Fraction of the free travel kept as a margin at each end. At 0.02 the travel shrinks by 4%.
    /// </summary>
    public float offsetX = 0.02f;
    public bool isOpen = true;
    public GameObject target;
    public string callbackName = string.Empty;
    /// <summary>
    /// Y position that centres the knob vertically in the background.
    /// </summary>
    float offsetY;

    Bounds bgBounds;
    Bounds fgBounds;
    /// <summary>
    /// Usable travel length in local units. m_min is the local x that maps to position 0.
    /// </summary>
    float m_size;
    float m_min;

    /// <summary>
    /// Knob centre in screen coordinates at press time. Drags add the touch's total delta to it.
    /// </summary>
    Vector2 mScreenPos = Vector2.zero;
    bool mIsDirty;
    bool mMouseUp;

    // Position of the indicator, 0-1 range
    float indicatorPos;

    /// <summary>
    /// Converts local x to a fraction of the travel. For example, with m_min -40 and m_size 80, x =
    /// 0 gives 0.5. Only on release does it snap: below 0.5 gives 0 and open, otherwise 1 and
    /// closed.
    /// </summary>
    void CenterOnPos(Vector2 localPos)
    {
        float pos = (localPos.x - m_min) / m_size;
        if (mMouseUp)
        {
            if (pos < 0.5f)
            {
                pos = 0f;
                isOpen = true;
            }
            else
            {
                pos = 1f;
                isOpen = false;
            }
            // RequireReceiver makes Unity log an error if target has no method with this name.
            target.SendMessage(callbackName, isOpen, SendMessageOptions.RequireReceiver);
            mMouseUp = false;
        }
        indicatorPos = pos;
        mIsDirty = true;
    }

    /// <summary>
    /// Intersects the camera ray with the plane through the switch facing Vector3.back. A miss
    /// leaves the knob unchanged.
    /// </summary>
    void Reposition(Vector2 screenPos)
    {
        Plane plane = new Plane(transform.rotation * Vector3.back, transform.position);
        float dist;

        Ray ray = NGUITools.FindCameraForLayer(gameObject.layer).ScreenPointToRay(screenPos);

        if (!plane.Raycast(ray, out dist))
        {
            return;
        }
        CenterOnPos(transform.InverseTransformPoint(ray.GetPoint(dist)));
    }

    void OnPressBackground(GameObject go, bool isPressed)
    {
        if (!isPressed)
        {
            mMouseUp = true;
            Reposition(UICamera.lastTouchPosition);
        }
    }

    /// <summary>
    /// Recording the knob's screen centre on press makes drags move the knob relative to it instead
    /// of jumping it to the finger.
    /// </summary>
    void OnPressForeground(GameObject go, bool isPressed)
    {
        if (isPressed)
        {
            Bounds fgBounds = NGUIMath.CalculateAbsoluteWidgetBounds(foreground.cachedTransform);
            mScreenPos = UICamera.currentCamera.WorldToScreenPoint(fgBounds.center);
        }
        else
        {
            mMouseUp = true;
            Reposition(UICamera.lastTouchPosition);
        }
    }

    void OnDragForeground(GameObject go, Vector2 delta)
    {
        Reposition(mScreenPos + UICamera.currentTouch.totalDelta);
    }

    void Start()
    {
        if (background != null && background.collider != null)
        {
            UIEventListener listener = UIEventListener.Get(background.gameObject);
            listener.onPress += OnPressBackground;
        }
        if (foreground != null && foreground.collider != null)
        {
            UIEventListener listener = UIEventListener.Get(foreground.gameObject);
            listener.onPress += OnPressForeground;
            listener.onDrag += OnDragForeground;
        }

        bgBounds = NGUIMath.CalculateRelativeInnerBounds(transform, background);
        fgBounds = NGUIMath.CalculateRelativeInnerBounds(transform, foreground);

        // Example: a background 100 wide and a knob 40 wide leave 60 of free travel. Times 0.96
        // (with offsetX 0.02), that gives an m_size of 57.6.
        offsetY = (bgBounds.size.y-fgBounds.size.y)*0.5f;

        m_size = (bgBounds.size.x - fgBounds.size.x) * (1f - offsetX * 2f);
        m_min = bgBounds.center.x - m_size * 0.5f;

        if (isOpen)
        {
            indicatorPos = 0f;
        }
        else {
            indicatorPos = 1f;
        }
        
        ForceUpdate();
    }

    void Update()
    {
        if (mIsDirty) ForceUpdate();
    }

    public void ForceUpdate()
    {
        mIsDirty = false;
        indicatorPos = Mathf.Clamp01(indicatorPos);

        // Local x equals indicatorPos times m_size, plus the free travel times offsetX. In the
        // 100/40 example, position 0 gives 1.2 and position 1 gives 58.8.
        foreground.cachedTransform.localPosition = new Vector3(indicatorPos * m_size + (bgBounds.size.x - fgBounds.size.x) * offsetX, offsetY, 0f);

        // Pixel-perfect snapping is applied only while the knob is between the two ends.
        if (indicatorPos < 0.999f && indicatorPos > 0.001f)
        {
            foreground.MakePixelPerfect();
        }
    }
}
