/*
 * Pages a four-page grid left or right with a position tween and lights the matching one of four
 * indicators. Each click moves index within 0 to 3, tweens the Grid child by one gridWidth and
 * refreshes the indicators. Clicks during a tween are ignored, since m_tPos stays set until
 * TweenFinish destroys the tween.
 */
using UnityEngine;
//界面开关
public class Switch : MonoBehaviour {
    
    public UnityEngine.GameObject m_indicator;
    public UnityEngine.GameObject m_view;
    public int index;
    public float gridWidth;

	// Use this for initialization
	void Start () {
        // The grid child must exist before any click, since switchView adds the tween to it.
        m_viewGrid = m_view.transform.FindChild("Grid").gameObject;
        switchIndicator();
    }
	
    private UnityEngine.GameObject m_viewGrid;
    private TweenPosition m_tPos;
	void Update () {
	
	}
    void OnLeftClick()
    {
        if(index == 0)
        {
            return;
        }
        // A tween still running blocks the click.
        if(m_tPos!=null)
        {
            return;
        }
        // Moving to the left page slides the grid right by one width, so its x rises.
        switchView(1);
        index--;

        switchIndicator();
    }
    void OnRightClick()
    {
        if(index == 3)
        {
            return;
        }
        if(m_tPos!=null)
        {
            return;
        }
        switchView(-1);
        index++;

        switchIndicator();
    }
    void switchIndicator()
    {
        if(m_indicator == null)
        {
            return;
        }
        // The indicator needs at least four children, each with On and Off children; only the
        // current index shows On.
        for(int i = 0 ; i != 4 ; i ++)
        {
            if( i == index )
            {
                m_indicator.transform.GetChild(i).FindChild("On").gameObject.SetActive(true);
                m_indicator.transform.GetChild(i).FindChild("Off").gameObject.SetActive(false);

            }
            else
            {
                m_indicator.transform.GetChild(i).FindChild("On").gameObject.SetActive(false);
                m_indicator.transform.GetChild(i).FindChild("Off").gameObject.SetActive(true);

            }
        }
    }
    void switchView(int direct)
    {
        m_tPos = m_viewGrid.AddComponent<TweenPosition>();
        m_tPos.callWhenFinished = "TweenFinish";
        m_tPos.eventReceiver = gameObject;
        // Starts from the current page's resting x, because index changes only after this call.
        // From index 2 with width 400, moving right tweens x from -800 to -1200.
        m_tPos.from.x  = - index * gridWidth;
        m_tPos.to.x = m_tPos.from.x + direct *gridWidth;

    }
    void TweenFinish()
    {
        // Called by the tween through eventReceiver; clearing m_tPos lets clicks through again.
        Destroy(m_tPos);
        m_tPos = null;
    }
}
