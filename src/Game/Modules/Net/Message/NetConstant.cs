/*
 * Holds SUCCESS_STATU, which equals the SDK's success error code.
 */
namespace TaltaNex.Network.Protocal
{
    public class NetConstant
    {
        public const int SUCCESS_STATU = JR_NetContants.ERROR_CODE_SUCCESS;
    }
}
