/*
 * Holds the right panel's icon and tip, which UISkillDescLayer reads.
 */
using UnityEngine;

public class UISkillDescRightInfo : MonoBehaviour {
    public UIIconManager m_plantIcon;
    public UISprite m_tip;
}
