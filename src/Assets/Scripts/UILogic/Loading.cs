/*
 * Shows and hides one full-screen loading overlay built from a prefab. A static reference holds
 * the overlay, so ShowLoading reuses it until HideLoading destroys it. ShowLoading picks a style:
 * the demo style shows a black panel, and the common style shows a random background on the top
 * layer. In the common style, Start registers the overlay for back-key handling, shows a random
 * tip and starts a three-dot animation that Update steps once per second. HideLoading undoes the
 * top-layer and back-key registration only for the common style, then destroys the object and
 * clears the reference.
 */
using UnityEngine;

public class Loading : BackDeal {
    /// <summary>
    /// Handle to the live overlay. Null means none exists, and only then does ShowLoading create
    /// one.
    /// </summary>
    static GameObject m_LoadingGo = null;

    public UILabel m_tipContent;
    public UISprite m_tipFrame;
    public UITexture m_bg;
    public GameObject m_normal;
    public GameObject m_black;
    public GameObject m_Dot1;
    public GameObject m_Dot2;
    public GameObject m_Dot3;
    public GameObject m_CommonBg;
    /// <summary>
    /// Seconds into the current dot step. The value -1 means the animation has not started, and
    /// Update skips it.
    /// </summary>
    float m_startTime = -1.0f;
    /// <summary>
    /// Passing LOADING_DEMO to ShowLoading selects the black style. Any other value, LOADING_COMMON
    /// included, selects the common style.
    /// </summary>
    public static int LOADING_DEMO = -1;
    public static int LOADING_COMMON = 2;

    /// <summary>
    /// ShowLoading sets this right after creating the object, before Unity calls Start, so Start
    /// and HideLoading both see the chosen style.
    /// </summary>
    bool m_commonStyle = true;

    /// <summary>
    /// Setting the timer to 0 also switches on Update's animation, since Update ignores only -1.
    /// </summary>
    void StartDot() {
        m_startTime = 0f;
        ShowDot1();
    }

    void ShowDot1() {
        m_Dot1.SetActive(true);
        m_Dot2.SetActive(false);
        m_Dot3.SetActive(false);
    }

    /// <summary>
    /// Cycles dot 1, then 2, then 3, then back to 1. If no dot is active, nothing changes.
    /// </summary>
    void ShowNextDot() {
        if (m_Dot1.activeSelf) {
            m_Dot1.SetActive(false);
            m_Dot2.SetActive(true);
        }else if (m_Dot2.activeSelf) {
            m_Dot2.SetActive(false);
            m_Dot3.SetActive(true);
        } else if(m_Dot3.activeSelf) {
            m_Dot3.SetActive(false);
            m_Dot1.SetActive(true);
        }
    }

    /// <summary>
    /// Only the fractional part is kept after each step, so 1.25 s becomes 0.25 s. A single frame
    /// longer than 2 s still advances only one dot.
    /// </summary>
    void Update() {
        if (m_startTime != -1) {
            m_startTime += Time.deltaTime;
            if (m_startTime >= 1) {
                m_startTime -= (int)m_startTime;
                ShowNextDot();
            }
        }
    }

    void Start() {
        if (m_commonStyle) {
            m_black.gameObject.SetActive(false);
            m_normal.gameObject.SetActive(true);

            // HideLoading removes this registration with Del, but only when the style is still
            // common.
            BackDealManager.getInstance().Add(this);

            System.Collections.Generic.List<const_tip_content> tipList = PersistenceGameData.GetInstance().getFunctionTips();

            // An empty tip list hides both the label and its frame.
            if (tipList.Count != 0) {
                m_tipContent.gameObject.SetActive(true);
                m_tipFrame.gameObject.SetActive(true);

                // The integer Range excludes its maximum, so the index runs from 0 to Count-1.
                int s = UnityEngine.Random.Range(0, tipList.Count);
                m_tipContent.text = tipList[s].tip_content;
                SetTipContentStyle(m_tipContent);
            } else {
                m_tipContent.gameObject.SetActive(false);
                m_tipFrame.gameObject.SetActive(false);
            }

            // Range(2, 5) yields 2, 3 or 4 and picks a background by that name. It repeats
            // ShowLoading's random pick, so the background can change between that call and Start.
            int rand = UnityEngine.Random.Range(2, 5);
            m_bg.mainTexture = CommonFunc.GetTexureByName("Image/BG/"+rand);
            StartDot();
        }
    }

    /// <summary>
    /// Scales the frame to the label's bounds times the label's scale, plus 30 units each way. For
    /// example, 200x40 bounds at scale 1 give a 230x70 frame, so the text must be set first.
    /// </summary>
    void SetTipContentStyle(UILabel tipContent) {
        UnityEngine.Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(tipContent.transform);
        float w = bounds.size.x * tipContent.transform.localScale.x + 30;
        float h = bounds.size.y * tipContent.transform.localScale.y + 30;
        m_tipFrame.gameObject.transform.localScale = new Vector3(w, h, 1.0f);
    }

    /// <summary>
    /// bgNum only tells the demo style from the common one. In the common style it is overwritten
    /// by a random 2 to 4.
    /// </summary>
    public static void ShowLoading(int bgNum) {
        if (m_LoadingGo == null) {
            m_LoadingGo = CommonFunc.CreateGameObjectByPath("Prefab/Common/Loading/Loading", null, new Vector3(10000, 0, -20));
        }

        Loading loading = m_LoadingGo.GetComponent<Loading>();

        // Only the common branch adds the overlay to the top layer, which is why HideLoading
        // removes it from there only when m_commonStyle is true.
        if (bgNum != LOADING_DEMO) {
            loading.m_commonStyle = true;
            loading.m_black.gameObject.SetActive(false);
            loading.m_normal.gameObject.SetActive(true);
            bgNum = UnityEngine.Random.Range(2, 5);
            loading.m_bg.mainTexture = CommonFunc.GetTexureByName("Image/BG/" + bgNum);
            LayerManager.getInstance().addTopLayer(m_LoadingGo);
        } else {
            loading.m_CommonBg.SetActive(false);

            loading.m_commonStyle = false;
            loading.m_black.gameObject.SetActive(true);
            loading.m_normal.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Does nothing when no overlay exists.
    /// </summary>
    public static void HideLoading() {
        if (m_LoadingGo) {
            Loading loading = m_LoadingGo.GetComponent<Loading>();
            if (loading.m_commonStyle) {
                // Looked up as BackDeal, the base class of Loading, to match the object that Start
                // passed to Add.
                BackDeal backDeal = m_LoadingGo.GetComponent<BackDeal>();

                BackDealManager.getInstance().Del(backDeal);
                LayerManager.removeTopLayer(m_LoadingGo);
            }
            GameObject.Destroy(m_LoadingGo);
            m_LoadingGo = null;
        }
    }
}
