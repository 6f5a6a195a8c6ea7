/*
 * Holds the four header labels of the PvP screen, which MatchLayer fills from the list response.
 */
using UnityEngine;

public class MatchPlayerLayerInfo : MonoBehaviour
{
	public UILabel m_myRank;
	public UILabel m_leftTimes;
	public UILabel m_costDiamonds;
	public UILabel m_tip;
}
