/*
 * Toggles an indicator between two sprites: Select(true) shows m_Sel and hides m_NotSel, and false
 * does the reverse.
 */
using UnityEngine;

public class UIPartnersStatus : MonoBehaviour
{
    public UISprite m_Sel;
    public UISprite m_NotSel;

    public void Select(bool flag)
    {
        if (flag == false)
        {
            m_NotSel.gameObject.SetActive(true);
            m_Sel.gameObject.SetActive(false);
        }
        else
        {
            m_NotSel.gameObject.SetActive(false);
            m_Sel.gameObject.SetActive(true);
        }
    }
}
