/*
 * Sizes the title background to the label width plus 116 and the outer background 64 wider still,
 * so a 100-wide label gives 216 and 280.
 */
using UnityEngine;

public class Title : MonoBehaviour
{
    public UISprite m_titleBg;
    public UILabel m_title;
    public UISprite m_bg;

    // Use this for initialization
    void Start()
    {
        // Applies the sizing to the text already set on the label.
        SetTitle(m_title.text);
    }

    public void SetTitle(string title)
    {
        m_title.text = title;

        Vector3 tmp = m_titleBg.transform.localScale;
        m_titleBg.transform.localScale = new Vector3(CommonFunc.GetLabelXLength(m_title) + 116, tmp.y, tmp.z);

        Vector3 tmp2 = m_bg.transform.localScale;
        m_bg.transform.localScale = new Vector3(m_titleBg.transform.localScale.x + 64, tmp2.y, tmp2.z);
    }
}
