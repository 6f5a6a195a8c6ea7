/*
 * Abstract connection holding a server's id, address and port plus two message queues. sendRequest
 * wraps a request object in a message with a header and adds it to the sending queue, and
 * getOneResponse pops from the receive queue. Derived classes implement connectServer and
 * disconnectServer and move messages between the two queues.
 */
using System;

using TaltaNex.Util;


namespace TaltaNex.Network
{
	public abstract class JR_ConnectionBase
	{
		protected JR_NetContants.ConnectionType m_ConnectionType;
		protected int m_ServerId;
		protected string m_ServerAddress;
		protected int m_ServerPort;
		protected bool m_IsConnect;

		protected JR_MessageQueue m_SendingMessageQueue;	//发送消息队列
		protected JR_MessageQueue m_RecvMessageQueue;		//收到的消息队列

        public abstract bool connectServer();
		public abstract bool disconnectServer();
		/// <summary>
		/// 连接
		/// </summary>
		public JR_ConnectionBase(int serverId, string serverAddress, int serverPort)
		{
			m_ServerId = serverId;
			m_ServerAddress = serverAddress;
			m_ServerPort = serverPort;
			m_IsConnect = false;

			m_SendingMessageQueue = new JR_MessageQueue();
			m_RecvMessageQueue = new JR_MessageQueue();
		}
		/// <summary>
		/// 服务器地址
		/// </summary>
		/// <returns></returns>
		public string getServerAddress()
		{
            return m_ServerAddress;
		}
		public int getServerPort()
		{
			return m_ServerPort;
		}

		/// <summary>
		/// 是否已经连上
		/// </summary>
		/// <returns></returns>
		public bool isConnect() {
			return m_IsConnect;
		}

		/// <summary>
		/// 发送请求
		/// </summary>
		/// <param name="requestObject"></param>
		/// <param name="sequence"></param>
		/// <returns></returns>
		public bool sendRequest(Object requestObject, Int64 sequence) {
			//把requestObject放到发送队列中
			var messageAttribute = requestObject.GetType().GetCustomAttributes(typeof(JR_MessageAttribute), true);
			// The message code comes from the JR_MessageAttribute on the request's type, inherited
			// ones included; a type without it is logged and refused with false, and nothing is
			// queued.
			if(messageAttribute == null || messageAttribute.Length == 0)
			{
				printLog("error");
				return false;
			}
			JR_Message package = new JR_Message();
            package.head = new JRCom_MessageHead();
            package.head.version = 1;
            package.head.length = 0;
            package.head.firstTransaction = sequence;
            package.head.secondTransaction = 0;
            package.head.type = 1;
            package.head.reserved = 0;
			package.head.code = ((JR_MessageAttribute)messageAttribute[0]).messageCode;
			package.message = requestObject;
			// Returning true only means the message was queued; the actual send is left to the
			// derived connection that drains this queue.
			m_SendingMessageQueue.enqueueMessage(package);
			return true;
		}

		/// <summary>
		/// 获取一个响应的消息包
		/// </summary>
		/// <returns></returns>
		public JR_Message getOneResponse() {
            // Non-blocking: returns null when no response is waiting.
            return m_RecvMessageQueue.popFirstMessage();
		}

		public void clearMessageQueue()
		{
			printLog("m_SendingMessageQueue clearMessageQueue");
			// Only the sending queue is emptied; responses already received stay available to
			// getOneResponse.
			m_SendingMessageQueue.clearQueue();
		}


		public void printLog(String msg){
			JRLogger.getInstance().printLog(getConnectionName() + msg);
		}

		public void printError(String msg, Exception ex){
			JRLogger.getInstance().printError(getConnectionName() + msg, ex);
		}

		public string getConnectionName(){
			// For id 3, address "host" and port 80 this builds "[3] [host:80]:   ", which prefixes
			// every log line.
			System.Text.StringBuilder clinfo= new System.Text.StringBuilder();
			clinfo.Append("[");
			clinfo.Append(m_ServerId.ToString());
			clinfo.Append("]");
			clinfo.Append(" [");
			clinfo.Append(m_ServerAddress.ToString());
			clinfo.Append(":");
			clinfo.Append(m_ServerPort.ToString());
			clinfo.Append("]:   ");
			return clinfo.ToString();
		}
	}
}
