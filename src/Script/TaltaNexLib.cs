/*
 * Static switches for the SDK logger: init turns both JRLogger flags off, and enableLog or
 * enableError turns one on. Calling init afterward silences them again.
 */
using TaltaNex.Util;

namespace TaltaNex
{
	// SDK初始化及日志开关
	public class TaltaNexLib
	{
		public static void init ()
		{
			JRLogger.getInstance ().m_LogEnabled = false;
			JRLogger.getInstance ().m_ErrorEnabled = false;
		}
		
		public static void enableLog ()
		{
			JRLogger.getInstance ().m_LogEnabled = true;
		}
		
		public static void enableError ()
		{
			JRLogger.getInstance ().m_ErrorEnabled = true;
		}
	}
}
