/// <summary>
/// Enum naming three MessageCodeConfig response codes: app token exchange, game login and battle
/// demo.
/// </summary>
public enum GameServerMessageResp
{
    ExchangeAppTokenResp = MessageCodeConfig.ExchangeAppTokenResp_Code,
    LoginGameResp = MessageCodeConfig.LoginGameResp_Code,
    GetBattleDemoResp = MessageCodeConfig.GetBattleDemoResp_Code,
}
