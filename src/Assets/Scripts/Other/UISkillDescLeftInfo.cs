/*
 * Holds the left panel's icon and tip, which UISkillDescLayer reads.
 */
using UnityEngine;

public class UISkillDescLeftInfo : MonoBehaviour {
    public UIIconManager m_plantIcon;
    public UISprite m_tip;
}
