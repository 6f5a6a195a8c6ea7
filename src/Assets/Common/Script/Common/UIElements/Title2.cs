/*
 * Resizes the title background to the label width plus 80, with a fixed height of 30, at start and
 * whenever SetTitle changes the text.
 */
using UnityEngine;

public class Title2 : MonoBehaviour
{
    public UILabel m_title;
    public UISprite m_titleBg;

    // Use this for initialization
    void Start()
    {
        SetTitleBackground();
    }

    private void SetTitleBackground()
    {
        m_titleBg.gameObject.transform.localScale = new Vector3(CommonFunc.GetLabelXLength(m_title) + 80, 30, 1);
    }

    public void SetTitle( string title)
    {
        m_title.text = title;
        SetTitleBackground();
    }
}
