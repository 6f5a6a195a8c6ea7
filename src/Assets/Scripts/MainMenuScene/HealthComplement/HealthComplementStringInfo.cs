/*
 * Fills the stamina top-up panel's static labels from StringInfo once, at Start.
 */
using UnityEngine;

public class HealthComplementStringInfo : MonoBehaviour {

    public UILabel m_title;
    public UILabel m_tip;
    public UILabel m_complementValue;
    public UILabel m_needCost;
    public UILabel m_returnButton;
    public UILabel m_okButton;
	
	void Start () {

        m_title.text                 = StringInfo.getString(StringInfo.STR_HEALTHCOMPLEMENT_TITLE_AND_VALUE);
        m_tip.text                   = StringInfo.getString(StringInfo.STR_HEALTHCOMPLEMENT_TIP);
        // The complement value label uses the same string key as the title.
        m_complementValue.text       = StringInfo.getString(StringInfo.STR_HEALTHCOMPLEMENT_TITLE_AND_VALUE);
        m_needCost.text              = StringInfo.getString(StringInfo.STR_HEALTHCOMPLEMENT_DIAMOND_COST);
        m_returnButton.text          = StringInfo.getString(StringInfo.STR_BACK);
        m_okButton.text              = StringInfo.getString(StringInfo.STR_HEALTHCOMPLEMENT_OK_BUTTON);
	}
}
