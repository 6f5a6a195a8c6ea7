/*
 * Holds two compile-time switches, and both are set to false.
 */
namespace TaltaNex.Util
{
	public class JR_Config
	{
		// 打印收发的消息(json)
		public const bool PRINT_SEND_RECV_MESSAGE = false;
		// 数据库是否加密(发布的数据库不加密)
		public const bool CRYTO_DB = false;
	}
}
