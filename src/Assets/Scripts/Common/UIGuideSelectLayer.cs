/*
 * Highlight layer whose sprite is placed and sized from a rectangle supplied by
 * GuideSelectManager.
 */
using UnityEngine;

public class UIGuideSelectLayer : MonoBehaviour
{
    public UISprite m_select;

    // Use this for initialization
	void Start () {
        LayerManager.getInstance().addSpecialLayerNotMaskOld(gameObject);
	}
	
    public void SetInfo(float x, float y, float width, float height)
    {
        // The position is shifted by (400, 240), so a rect at (400, 240) lands at the local
        // origin; width and height become the sprite's x and y scale.
        m_select.transform.localPosition = new Vector3(x-400, y-240, m_select.transform.localPosition.z);
        m_select.transform.localScale = new Vector3(width, height, m_select.transform.localScale.z);
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
