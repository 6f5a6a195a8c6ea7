/*
 * Enum in the MessageProtocol namespace that names the SDK success code and two continue-login
 * response codes from MessageCodeConfig.
 */
using TaltaNex.Network;

namespace MessageProtocol
{
    public enum EMessageCode
    {
        MSG_S_C_SUCC_CODE = JR_NetContants.ERROR_CODE_SUCCESS,
        MSG_C_S_CONTINUE_LOGIN = MessageCodeConfig.GetContinueLoginResp_Code,
        MSG_C_S_CONTINUE_LOGIN_AWARD = MessageCodeConfig.GetContinueLoginAwardResp_Code,
    }
}
