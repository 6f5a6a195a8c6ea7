/*
 * Wraps a PlayerRankListInfo with an instance name, an instance mode byte and a short rank.
 */
using TaltaNex.Network;

public class HeroesListInfo
{
	[JR_Field(fieldIndex = 1)]
	public PlayerRankListInfo playerRankListInfo;
	[JR_Field(fieldIndex = 2)]
	public string instanceName;
	[JR_Field(fieldIndex = 3)]
	public byte instanceMode;
	[JR_Field(fieldIndex = 4)]
    public short rank;
}
