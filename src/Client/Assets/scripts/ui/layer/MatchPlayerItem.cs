/*
 * Fills one opponent card in the PvP list and sends its button messages to the given target, which
 * MatchLayer passes as its own object.
 */
using UnityEngine;


public class MatchPlayerItem : MonoBehaviour
{
	public UILabel m_level;
	public UILabel m_nickName;
	public UISprite m_nickNameBg;
	public UIIconManager m_playerIcon;
	public UILabel m_rank;
	
	private Color[] nameBgColor = new Color[] { Color.red, Color.blue, Color.green, Color.yellow, Color.cyan };
	
	public void SetInfo( int level, string nickName, int iconId, int rank, GameObject target, int colorIndex )
	{
		m_level.text = "LV." + level;
		m_nickName.text = nickName;
        
		// Indexes outside 0 to 4 fall back to red, so each of the five list positions gets its own
		// background colour.
		if( colorIndex < 0 || colorIndex > 4)
		{
			colorIndex = 0;
		}
		
		m_nickNameBg.color = nameBgColor[ colorIndex ];
		
		m_playerIcon.ShowIconByIconId( Globe.ICON_TYPE.ICON_TYPE_PLAYER_PORTRAIT, iconId );
		
		m_rank.text = string.Empty + rank;
		
		// The target is set only when the card carries a UIButtonMessage.
		UIButtonMessage button = gameObject.GetComponent< UIButtonMessage >();
		if( button )
		{
			button.target = target;
		}
	}
}
