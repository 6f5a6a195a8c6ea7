/// <summary>
/// Holds password and email-binding message codes as int constants, and three match response codes
/// in the nested MSG_ID enum. All of them are copied from MessageCodeConfig.
/// </summary>
public class MessageCode
{
    public const int ModifyPasswordReq = MessageCodeConfig.ModifyPwdReq_Code;
    public const int ModifyPasswordResp = MessageCodeConfig.ModifyPwdResp_Code;
    public const int BindEmailReq = MessageCodeConfig.BindEmailReq_Code;
    public const int BindEmailResp = MessageCodeConfig.BindEmailResp_Code;

    /// <summary>
    /// Unlike the int constants above, these members need a cast before they can be compared with
    /// an int code.
    /// </summary>
    public enum MSG_ID
    {
        GAME_MATCH_ENROLL_RESP = MessageCodeConfig.EnrollMatchResp_Code,
        GAME_MATCH_GET_PLAYER_MATCH_ARRAY_RESP = MessageCodeConfig.GetPlayerMatchArrayResp_Code,
        GAME_PLANTARRAY_SETPLANTPROP_RESP = MessageCodeConfig.SetPlayerMatchPropertyArrayResp_Code,
    }
}
