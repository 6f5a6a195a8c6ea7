/*
 * Singleton logger that forwards to Unity's Debug.Log and Debug.LogError with a prefix, but only
 * when the matching public flag is on. Both flags start false. The one-argument printError passes
 * an empty message, so the output is just the prefix and the exception text.
 */
using System;
using UnityEngine;

namespace TaltaNex.Util
{
	// SDK日志, 由TaltaNexLib.enableLog/enableError打开
	public class JRLogger
	{
		private static JRLogger m_Instance = null;
		
		public bool m_LogEnabled = false;
		public bool m_ErrorEnabled = false;
		
		public static JRLogger getInstance ()
		{
			if (m_Instance == null) {
				m_Instance = new JRLogger ();
			}
			return m_Instance;
		}
		
		public void printLog (string msg)
		{
			if (m_LogEnabled) {
				Debug.Log ("[TaltaNex] " + msg);
			}
		}
		
		public void printError (Exception e)
		{
			printError (string.Empty, e);
		}
		
		public void printError (string msg, Exception e)
		{
			if (m_ErrorEnabled) {
				Debug.LogError ("[TaltaNex] " + msg + e);
			}
		}
	}
}
