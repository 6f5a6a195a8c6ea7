/*
 * Fills one player row's three labels from the given values and points the button's
 * UIButtonMessage at the caller's target, which then receives its clicks.
 */
using UnityEngine;

public class UIEnrollMatchPlayerItem : MonoBehaviour
{
	public UILabel m_plantLevelAndName;
	public UILabel m_playerName;
	public UILabel m_rank;
	public UIButton m_click;
	public void SetInfo(GameObject target, string playerName, int rank, string plantName, int level)
	{
		UIButtonMessage ctrl = m_click.GetComponent<UIButtonMessage> ();
		ctrl.target = target;
		// The bracketed colour markup tints only "LV.n" and [-] ends it; level 5 with plant "Pea"
		// gives LV.5 Pea.
		m_plantLevelAndName.text = "[fffd2e]LV." + level + "[-] " + plantName;
		m_playerName.text = StringInfo.getString(StringInfo.STR_PLAYER) + playerName;
		m_rank.text = " " + rank;
	}
}
