/*
 * Enum whose single member, SUCCESS, equals the SDK success code.
 */
using TaltaNex.Network;

public enum ServerErrorCode
{
    SUCCESS = JR_NetContants.ERROR_CODE_SUCCESS,
}
