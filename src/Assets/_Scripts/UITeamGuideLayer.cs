/*
 * A tutorial overlay that loops a finger tap-and-drag hint. Update runs a small state machine
 * timed with realtimeSinceStartup, so time scale does not affect it. It swaps the finger sprite
 * for press and release and uses a one-shot TweenPosition for the move, whose finish callback
 * FingerMoveEnd advances to PressUp. The overlay registers as a special layer on Awake, removes
 * itself on destroy, and closes on any click.
 */
using UnityEngine;

public class UITeamGuideLayer : MonoBehaviour
{
    #region enum
    enum FingerState
    {
        PressDown,
        MoveBegin,
        Moving,
        PressUp,
        Waiting
    };

    #endregion

    #region private field
    /// <summary>
    /// Real-time start of the current state's timing; each state that waits measures from here.
    /// </summary>
    private float mBeginTime = 0f;
    private FingerState fingerState = FingerState.PressDown;
    #endregion

    #region public field
    public UISprite m_Finger;
    #endregion

    private void StartFingerAnimation()
    {
        mBeginTime = Time.realtimeSinceStartup;
        fingerState = FingerState.PressDown;
    }

    private void Update()
    {
        if (fingerState == FingerState.PressDown)
        {
            // Timeline from mBeginTime: the pressed sprite is set between 0.5 and 0.8 s, and the
            // move starts after 1.0 s; frames between 0.8 and 1.0 s change nothing.
            if ((Time.realtimeSinceStartup - mBeginTime > 0.5f) && (Time.realtimeSinceStartup - mBeginTime < 0.8f))
            {
                m_Finger.spriteName = "Tutorial_Finger_2";
            }
            else if (Time.realtimeSinceStartup - mBeginTime > 1.0f)
            {
                fingerState = FingerState.MoveBegin;                
            }
        }
        else if (fingerState == FingerState.MoveBegin)
        {
            // A new tween component is added every cycle and destroyed in FingerMoveEnd; while in
            // Moving, Update does nothing. The move takes 0.3 s of delay plus 1.5 s of travel.
            TweenPosition tweener = m_Finger.gameObject.AddComponent<TweenPosition>();
            tweener.from = new Vector3(200f, 15f, 0f);
            tweener.to = new Vector3(-28f, -46f, 0f);
            tweener.style = UITweener.Style.Once;
            tweener.duration = 1.5f;
            tweener.delay = 0.3f;
            tweener.eventReceiver = this.gameObject;
            tweener.callWhenFinished = "FingerMoveEnd";
            fingerState = FingerState.Moving;
        }
        else if (fingerState == FingerState.PressUp)
        {
            // After the move, the released sprite is set between 0.2 and 0.5 s, and after 0.5 s
            // the state switches to Waiting with the clock restarted.
            if ((Time.realtimeSinceStartup - mBeginTime > 0.2f) && (Time.realtimeSinceStartup - mBeginTime < 0.5f))
            {
                m_Finger.spriteName = "Tutorial_Finger_1";
            }
            else if (Time.realtimeSinceStartup - mBeginTime > 0.5f)
            {
                fingerState = FingerState.Waiting;
                mBeginTime = Time.realtimeSinceStartup;
            }
        }
        else if (fingerState == FingerState.Waiting)
        {
            // After a 0.5 s pause, the finger snaps back to the tween's start point and the press
            // timing starts over.
            if (Time.realtimeSinceStartup - mBeginTime > 0.5f)
            {
                mBeginTime = Time.realtimeSinceStartup;
                m_Finger.transform.localPosition = new Vector3(200f, 15f, 0f);
                fingerState = FingerState.PressDown;
            }
        }
    }
    /// <summary>
    /// Called by name through the tween's callWhenFinished.
    /// </summary>
    private void FingerMoveEnd(UITweener tweener)
    {
        Destroy(tweener);
        fingerState = FingerState.PressUp;
        mBeginTime = Time.realtimeSinceStartup;
    }

    #region Monobehanoir Method
    void Awake()
    {
        StartFingerAnimation();
        LayerManager.getInstance().addSpecialLayer(this.gameObject);
    }

    void OnDestroy()
    {
        LayerManager.removeSpecialLayer(this.gameObject);
    }
    #endregion

    #region UI Event

    /// <summary>
    /// 监听点击事件
    /// </summary>
    /// <param name="item"></param>
    void OnClick(GameObject item)
    {
        Destroy(this.gameObject);
    }
    public void destroy()
    {
        Destroy(this.gameObject);
    }
    #endregion
}
