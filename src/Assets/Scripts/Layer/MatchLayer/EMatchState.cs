//比赛状态，同DataConfig.MATCH_STATE_*
public enum EMatchState
{
	/// <summary>
	/// Values reuse DataConfig match-state numbers, so casts between the two keep the value.
	/// </summary>
	MATCH_STATE_START = DataConfig.MATCH_STATE_NOT_BEGIN,
	MATCH_STATE_ENTER = DataConfig.MATCH_STATE_MATCHING,
}
