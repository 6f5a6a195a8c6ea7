/*
 * Skill banner that slides a panel in from an edge, holds it, slides it out and then deactivates
 * itself. SetInfo, run as a coroutine, uses the right panel for an enemy and the left panel
 * otherwise. It copies that panel's icon and tip into m_plantIcon and m_tip, then moves
 * m_movePoint with TweenPosition components added for each phase. Each move helper stores its new
 * tween in m_tweenPosition, which SetInfo destroys once that phase ends.
 */
using UnityEngine;
using System.Collections;

public class UISkillDescLayer : MonoBehaviour {

    public UIIconManager m_plantIcon;
    public UISprite m_tip;
    public GameObject m_movePoint;

    private TweenPosition m_tweenPosition;
    public GameObject m_left;
    public GameObject m_right;

    /// <summary>
    /// These are the off-screen start and on-screen end positions, all at y 100. The left panel
    /// travels 600 units right and the right panel 600 units left.
    /// </summary>
    Vector3 LEFT_BEGIN_POS = new Vector3(-1000, 100, 0);
    Vector3 LEFT_END_POS = new Vector3(-400, 100, 0);
    Vector3 RIGHT_BEGIN_POS = new Vector3(600, 100, 0);
    Vector3 RIGHT_END_POS = new Vector3(0, 100, 0);

	// Use this for initialization
	void Start () {
	
	}

    private void RightMove()
    {
        m_tweenPosition = m_movePoint.AddComponent<TweenPosition>();
        m_tweenPosition.from = RIGHT_BEGIN_POS;
        m_tweenPosition.to = RIGHT_END_POS;
        m_tweenPosition.ignoreTimeScale = false;
        m_tweenPosition.duration = 0.3f;
    }

    /// <summary>
    /// Sliding back starts from the current position, so it picks up wherever the inbound tween
    /// stopped.
    /// </summary>
    private void RightMoveBack()
    {
        m_tweenPosition = m_movePoint.AddComponent<TweenPosition>();
        m_tweenPosition.from = m_movePoint.transform.localPosition;
        m_tweenPosition.to = RIGHT_BEGIN_POS;
        m_tweenPosition.ignoreTimeScale = false;
        m_tweenPosition.duration = 0.3f;
    }

    private void LeftMove()
    {
        m_tweenPosition = m_movePoint.AddComponent<TweenPosition>();
        m_tweenPosition.from = LEFT_BEGIN_POS;
        m_tweenPosition.to = LEFT_END_POS;
        m_tweenPosition.ignoreTimeScale = false;
        m_tweenPosition.duration = 0.3f;
    }

    private void LeftMoveBack()
    {
        m_tweenPosition = m_movePoint.AddComponent<TweenPosition>();
        m_tweenPosition.from = m_movePoint.transform.localPosition;
        m_tweenPosition.ignoreTimeScale = false;
        m_tweenPosition.to = LEFT_BEGIN_POS;
        m_tweenPosition.duration = 0.3f;
    }

    public IEnumerator SetInfo(int plantIconId,bool enemy)
    {
        if (enemy)
        {
            m_left.gameObject.SetActive(false);
            m_right.gameObject.SetActive(true);

            UISkillDescRightInfo rightInfo = m_right.GetComponent<UISkillDescRightInfo>() as UISkillDescRightInfo;
            m_plantIcon = rightInfo.m_plantIcon;
            m_tip = rightInfo.m_tip;

            m_plantIcon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM, plantIconId);   
            // The tip is one of five variants chosen by whole seconds since startup. At 12.7 s, 12
            // % 5 + 1 = 3 gives "Enemy3"; player tips use the bare digits "1" to "5".
            m_tip.spriteName = "Enemy" + ((int)Time.realtimeSinceStartup % 5 + 1);
            m_tip.MakePixelPerfect();

            m_movePoint.transform.localPosition = RIGHT_BEGIN_POS;
            RightMove();
            // The wait covers the 0.3 s slide in plus a 0.9 s hold. DestroyImmediate removes the
            // inbound tween before the outbound one is added, so only one tween drives the
            // position.
            yield return new WaitForSeconds(1.2f);
            DestroyImmediate(m_tweenPosition);

            RightMoveBack();
            yield return new WaitForSeconds(0.3f);
            Destroy(m_tweenPosition);
        }
        else
        {
            m_left.gameObject.SetActive(true);
            m_right.gameObject.SetActive(false);

            UISkillDescLeftInfo leftInfo = m_left.GetComponent<UISkillDescLeftInfo>() as UISkillDescLeftInfo;
            m_plantIcon = leftInfo.m_plantIcon;
            m_plantIcon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM, plantIconId);
            m_tip = leftInfo.m_tip;
            m_tip.spriteName = "" + ((int)Time.realtimeSinceStartup % 5 + 1);
            m_tip.MakePixelPerfect();

            m_movePoint.transform.localPosition = LEFT_BEGIN_POS;
            LeftMove();
            yield return new WaitForSeconds(1.2f);
            DestroyImmediate(m_tweenPosition);

            LeftMoveBack();
            yield return new WaitForSeconds(0.3f);
            Destroy(m_tweenPosition);
        }
        
        // The object must be active again before the next SetInfo coroutine is started on it.
        this.gameObject.SetActive(false);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
