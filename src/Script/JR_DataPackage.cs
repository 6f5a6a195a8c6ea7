/*
 * Wraps one JR_Message with the bookkeeping a sender needs for retries and timeouts: a retry
 * counter capped by a maximum, a send timestamp and a timeout in seconds. A sender stamps the time
 * with __setSendTimeSec, checks __isTimeout, and bumps the count with __addRetryCount while
 * __canRetry allows.
 */
using System;
using System.Reflection;

namespace TaltaNex.Network
{
	/// <summary>
	/// The 数据封包.
	/// 可以用来管理重发和超时机制
	/// </summary>
	public class JR_DataPackage
	{
		private JR_Message m_message = null;
		
		private int m_MaxRetry;
		private int m_RetryCount;
		private int m_Timeout;
		private DateTime m_SendTime = new DateTime ();
		
		public int m_type;
		
		public JR_DataPackage ()
		{
		}
		
		public JR_DataPackage (int maxRetryCount,
		                       int timeout,
		                       int type)
		{
			m_RetryCount = 0;
			m_MaxRetry = maxRetryCount;
			m_SendTime = new DateTime ();
			m_Timeout = timeout;
			m_type = type;
		}
		
		public void __addRetryCount ()
		{
			m_RetryCount++;
		}
		
		public void SetMessage (JR_Message message)
		{
			m_message = message;
		}
		
		public JR_Message GetMessage ()
		{
			return m_message;
		}
		
		public bool __canRetry ()
		{
			// Needs SetMessage first, and the inner message type must carry JR_MessageAttribute,
			// otherwise indexing element 0 throws; the first attribute found decides whether
			// retrying is allowed at all.
			object[] customAttributes = m_message.message.GetType ().GetCustomAttributes (typeof(JR_MessageAttribute), true);
			bool autoRetry = ((JR_MessageAttribute)customAttributes [0]).autoRetry;
			if (autoRetry == false) {
				return false;
			}
			
			// With autoRetry on, a maximum of 3 permits retries while the count is 0, 1 or 2; a
			// maximum of 0 disables retrying.
			if (m_MaxRetry == 0) {
				return false;
			}
			if (m_RetryCount < m_MaxRetry) {
				return true;
			}
			return false;
		}
		
		private void __clearRetryCount ()
		{
			m_RetryCount = 0;
		}
		
		public void __setSendTimeSec ()
		{
			m_SendTime = DateTime.Now;
		}
		
		public bool __isTimeout ()
		{	
			DateTime sendTime = m_SendTime;
			// Example: sent at 10:00:00 with a timeout of 5, this turns true only after 10:00:05.
			// Before __setSendTimeSec the stamp is DateTime.MinValue, so the package already reads
			// as timed out.
			sendTime = sendTime.AddSeconds (m_Timeout);
			if (DateTime.Now > sendTime) {
				return true;
			}
			
			return false;
		}
		
		public int __getTimeoutSec ()
		{	
			return m_Timeout;
		}
		
	}
}
