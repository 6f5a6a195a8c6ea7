/*
 * Thread-safe FIFO of JR_Message objects: every enqueue, pop, peek and clear runs under a lock on
 * the queue instance, so one thread can add messages while another removes them.
 */
using UnityEngine;

namespace TaltaNex.Network
{
	public class JR_MessageQueue
	{
		private System.Collections.Generic.Queue<JR_Message> m_MessageArray;

		/// <summary>
		/// 构造函数
		/// </summary>
		public JR_MessageQueue()
		{
			m_MessageArray = new System.Collections.Generic.Queue<JR_Message>();
		}

		/// <summary>
		/// 将一个消息压入消息队列尾部
		/// </summary>
		/// <param name="package"></param>
		public void enqueueMessage(JR_Message package)
		{
			lock (this)
			{
				m_MessageArray.Enqueue(package);
			}
		}

		/// <summary>
		/// 弹出第一个消息
		/// </summary>
		/// <returns></returns>
		public JR_Message popFirstMessage()
		{
			JR_Message pkg = null;
			lock (this)
			{
				if (m_MessageArray.Count > 0)
				{
					pkg = m_MessageArray.Dequeue();
				}
			}
			return pkg;
		}

		/// <summary>
		/// 获取第一个消息，且不弹出
		/// </summary>
		/// <returns></returns>
		public JR_Message getFirstMessage()
		{
			// Peek leaves the message in place, so a caller can retry the head and pop it only
			// when done; null means the queue is empty.
			JR_Message pkg = null;
			lock (this)
			{
				if (m_MessageArray.Count > 0)
				{
					pkg = m_MessageArray.Peek();
				}
			}
			return pkg;
		}



		public void clearQueue(){
			lock(this){
				m_MessageArray.Clear();
			}
		}
	}
}
