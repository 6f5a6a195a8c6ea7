/*
 * Battle cry entry that shows the text and icon from BattleCryConfig.
 */
using UnityEngine;

public class UIBattleCry : MonoBehaviour {

    public UILabel m_cryAffect;
    
    public UILabel m_cryName;
    
    public UIIconManager m_cryIcon;
    
    public UIButton m_cryBtn;
    
    private bool m_isCry = false;
    
    public UISprite m_select;
    
    public void ShowBattleCry (bool isCry)
    {
    	this.m_isCry = isCry;
    	// The select mark is visible only while the cry is active.
    	m_select.gameObject.SetActive (isCry);
        m_cryAffect.text = BattleCryConfig.BattleAffect;
        m_cryName.text = "[ffd200]"+ BattleCryConfig.BattleCryName +"[-] ";       
        m_cryIcon.ShowIconByIconId (Globe.ICON_TYPE.ICON_TYPE_ITEM, BattleCryConfig.BattleCryIcon);
        // An active cry disables the button and shows the icon in full color. Otherwise the button
        // is enabled and the icon is tinted to half brightness.
        if (m_isCry)
        {
            m_cryBtn.isEnabled = false;            
            UITexture texture = m_cryIcon.GetComponent<UITexture>();        
			texture.color = new Color(1f, 1f, 1f);
        }
		else
		{
            m_cryBtn.isEnabled = true;
            UITexture texture = m_cryIcon.GetComponent<UITexture>();
			texture.color = new Color(0.5f, 0.5f, 0.5f);
		}
    }
}
