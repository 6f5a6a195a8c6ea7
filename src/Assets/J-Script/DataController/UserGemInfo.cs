/// <summary>
/// Pairs a player's gem record with the static gem definition looked up by its gem id once, when
/// the wrapper is built.
/// </summary>
public class UserGemInfo
{
    public PlayerGemstoneDetailInfo m_PlayerGemstoneDetailInfo;
    public cap_gemstone m_GemStone;
    public UserGemInfo(PlayerGemstoneDetailInfo playerGemstoneDetailInfo)
    {
        m_PlayerGemstoneDetailInfo = playerGemstoneDetailInfo;
        m_GemStone = PersistenceGameData.GetInstance().GetGemStoneInfo(playerGemstoneDetailInfo.gemId);
    }
}
