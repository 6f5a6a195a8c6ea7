/*
 * Fills a match list entry with the match name and either a state text or, through the second
 * overload, a time string given by the caller.
 */
using UnityEngine;

public class EnrollMatchItem : MonoBehaviour
{
	public UILabel m_matchName;
	public UILabel m_matchState;

	public void SetInfo( string matchName, int matchState, byte hasEnroll )
	{
		m_matchName.text = matchName;
		// State 0 shows "not begun" or "enrolled" depending on whether hasEnroll is zero, and
		// states 2 to 5 all show "closed". Any other value leaves the previous state text
		// unchanged.
		if( matchState == 0 )
		{
			m_matchState.text = ( hasEnroll == 0 ) ? StringInfo.getString( StringInfo.STR_MATCH_STATE_NOT_BEGIN ) : StringInfo.getString( StringInfo.STR_MATCH_STATE_HAS_ENROLL );
		}
		else if( matchState == 1 )
		{
			m_matchState.text = StringInfo.getString( StringInfo.STR_MATCH_STATE_MATCHING );
		}
		else if( matchState == 2 || matchState == 3 || matchState == 4 || matchState == 5 )
		{
			m_matchState.text = StringInfo.getString( StringInfo.STR_MATCH_STATE_MATCH_CLOSE );
		}
	}

    public void SetInfo(string matchName, string matchTime)
    {
        m_matchName.text = matchName;
        m_matchState.text = matchTime;
    }
}
