/*
 * Bean with appId at field 1 and channelId at field 2.
 */
using TaltaNex.Network;

namespace TaltaNex.Beans
{
	// 终端信息: 读自terminalconfig或原生层, 随登录/资源更新请求发送
	public class JR_TerminalInfo
	{
		[JR_Field(fieldIndex = 1)]
		public string appId;
		
		[JR_Field(fieldIndex = 2)]
		public string channelId;
	}
}
