/*
 * Shows one starter-plant choice: its icon, coloured family name, family background colour and
 * family icon. Its selection state disables its collider and shows a highlight effect.
 */
using UnityEngine;

public class ChoosePlantItem:MonoBehaviour
{
	public UITexture m_icon;
	public UILabel m_family;
	public UISprite m_familyIcon;
    public UISprite m_familyBg;
    public GameObject m_selectEffect;
	
	public void showPlantInfo(short icon, int family)
	{
		// Resets to the unselected state first, so a repopulated item starts without a highlight.
		notBeSelected();
		ResourceLoader.GetInstance().GetIconById(icon,m_icon);
		m_family.text = GetNameColor(family) + CommonFunc.GetPlantFamilyTextByFamily(family);
        m_familyBg.color = CommonFunc.GetPlantFamilyColor(family);
        m_familyIcon.spriteName = CommonFunc.GetPlantFamilyIcon(family,0);
	}
	
	public void beSelected()
	{
		this.gameObject.GetComponent<BoxCollider>().enabled = false;
        m_selectEffect.SetActive(true);
	}
	
	public void notBeSelected()
	{
		this.gameObject.GetComponent<BoxCollider>().enabled = true;
        m_selectEffect.SetActive(false);
	}

    /// <summary>
    /// Returns an NGUI colour tag that is prefixed to the family label. Families 2, 3 and 6 get
    /// their own colours, and every other value, including unknown ones, gets white.
    /// </summary>
    private string GetNameColor(int family)
    {
        if (family == 1)
        {
            return "[FFFFFF]";
        }
        else if (family == 2)
        {
            return "[A7CE59]";
        }
        else if (family == 3)
        {
            return "[FE7C1C]";
        }
        else if (family == 4)
        {
            return "[FFFFFF]";
        }
        else if (family == 5)
        {
            return "[FFFFFF]";
        }
        else if (family == 6)
        {
            return "[48EFCD]";
        }
        else if (family == 7)
        {
            return "[FFFFFF]";
        }
        else if (family == 8)
        {
            return "[FFFFFF]";
        }
        else
        {
            return "[FFFFFF]";
        }
    }
}
