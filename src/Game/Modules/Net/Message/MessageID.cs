/*
 * Enum in the Protocol namespace that names five list and rank response codes from
 * MessageCodeConfig, including GetCaveRankResp's code.
 */
namespace Protocol
{
    public enum MessageID
    {
        GET_HEROES_LIST_RESP = MessageCodeConfig.GetHeroesListResp_Code,
        GET_COMBAT_POWER_DAREN_LIST_RESP = MessageCodeConfig.GetCombatPowerDarenListResp_Code,
        GET_PLAYER_LEVEL_LIST_RESP = MessageCodeConfig.GetPlayerLevelListResp_Code,
        GET_HONOR_INTEGRATION_LIST_RESP = MessageCodeConfig.GetHonorIntegrationListResp_Code,
        GET_CAVE_RANK_RESP = MessageCodeConfig.GetCaveRankResp_Code,
    }
}
