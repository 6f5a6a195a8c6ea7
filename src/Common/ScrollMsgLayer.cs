/*
 * Scrolls queued announcements right to left across a label, one at a time, repeating each one as
 * often as its scrollTimes says. showAnnouncement appends messages and either starts a fresh run
 * or trims entries already shown. startMove sets up a TweenPosition on the label whose finish
 * callback, onTweenEnd, either replays the message, moves to the next one or destroys the layer
 * after the last. The layer survives scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollMsgLayer : MonoBehaviour {
    public UILabel m_text = null;

    private List<ScrollMsgInfo> m_AnnouncementList = new List<ScrollMsgInfo>();
    public static int TEXT_Y_POS = 3;
    private int m_ScrollCount = 0;
    private int m_AnnouncementIndex = 0;
    private Vector3 m_textOriginalPos;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start(){
        // Keeps the label's x and z but forces y to TEXT_Y_POS, so every scroll restarts from the
        // same point.
        m_textOriginalPos = new Vector3(m_text.gameObject.transform.localPosition.x, TEXT_Y_POS, m_text.gameObject.transform.localPosition.z);
    }

    //退一个增加一个公告.
    public void showAnnouncement(List<ScrollMsgInfo> list, bool isExist) {
        if (list.Count > 0) {
            for (int i = 0; i < list.Count; i++) {
                m_AnnouncementList.Add(list[i]);
            }

            // A layer that is not already showing starts from the first queued message; a running
            // one keeps its current tween.
            if (!isExist) {
                m_ScrollCount = 0;
                m_AnnouncementIndex = 0;
                gameObject.SetActive(true);
                startMove();
            }
            else {
                // Drops the entries before the current one, which shifts the current message to
                // index 0 so the running tween and count stay valid.
                for (int i = 0; i < m_AnnouncementIndex; i++) {
                    m_AnnouncementList.RemoveAt(0);
                }
                m_AnnouncementIndex = 0;
            }
        }

    }

    void startMove() {
        TweenPosition tw = m_text.gameObject.GetComponent<TweenPosition>();
        if (tw == null) {
            m_text.gameObject.AddComponent<TweenPosition>();
            tw = m_text.gameObject.GetComponent<TweenPosition>();
        } else {
            tw.Reset();
        }

        m_text.text = "[" + m_AnnouncementList[m_AnnouncementIndex].scrollTagName + "]" + m_AnnouncementList[m_AnnouncementIndex].scrollMsg;

        tw.from = new Vector3(m_textOriginalPos.x, TEXT_Y_POS, m_textOriginalPos.z);
        // The text travels its own scaled width plus 300 to the left, so it fully leaves view.
        tw.to = new Vector3(m_textOriginalPos.x - m_text.relativeSize.x * m_text.transform.localScale.x - 300, TEXT_Y_POS, m_textOriginalPos.z);
        tw.eventReceiver = gameObject;
        tw.callWhenFinished = "onTweenEnd";
        // Speed is about 40 units per second, e.g. width 500 gives 800 / 40 = 20 seconds; the
        // integer cast truncates before dividing.
        tw.duration = (int)(m_text.relativeSize.x * m_text.transform.localScale.x + 300) / 40;

        m_text.transform.localPosition = new Vector3(m_textOriginalPos.x, TEXT_Y_POS, m_textOriginalPos.z);
    }

    void onTweenEnd(UITweener tweener)
    {
        m_ScrollCount++;
        // After scrollTimes passes, the next message starts or, after the last one, the whole
        // layer is destroyed.
        if (m_ScrollCount >= m_AnnouncementList[m_AnnouncementIndex].scrollTimes)
        {
            if (m_AnnouncementIndex < m_AnnouncementList.Count - 1) {
                m_AnnouncementIndex++;
                m_ScrollCount = 0;
                startMove();
            }
            else {
                m_AnnouncementIndex = 0;
                GameObject.Destroy(gameObject);
            }
        }
        else{
            startMove();
        }             
    }
}
