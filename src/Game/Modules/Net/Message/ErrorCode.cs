/*
 * Two int constants, both equal to the SDK's success code.
 */
using TaltaNex.Network;

public class ErrorCode
{
    public const int ERROR_CODE_SUCCESS = JR_NetContants.ERROR_CODE_SUCCESS;
    public const int ERROR_CODE_NO_ERROR = JR_NetContants.ERROR_CODE_SUCCESS;
}
