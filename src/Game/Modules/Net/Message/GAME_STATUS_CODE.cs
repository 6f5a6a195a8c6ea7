/*
 * Enum whose single member equals the SDK success code.
 */
using TaltaNex.Network;

public enum GAME_STATUS_CODE
{
    STATUS_SUCCESS = JR_NetContants.ERROR_CODE_SUCCESS,
}
