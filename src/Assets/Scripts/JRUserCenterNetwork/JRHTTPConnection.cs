/*
 * Sends queued messages to an HTTP server one at a time on a background thread. The thread peeks
 * the head of the sending queue, POSTs it, decodes the reply, and only then enqueues the reply and
 * pops the request, so each message waits for the one before it. On failure, onSendFail either
 * keeps the message at the head for another try or moves it to the receive queue marked Sendfail.
 * disconnectServer clears the loop's flag, waits for the thread, and empties both queues.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using TaltaNex.Util;
using UnityEngine;

namespace TaltaNex.Network
{
	public class JR_HTTPConnection : JR_ConnectionBase
	{
		private String m_HTTPServerAddress;
		private Thread m_ConnectionThread;

		/// <summary>
		/// 构造函数
		/// </summary>
		public JR_HTTPConnection(int serverId, string serverAddress, int serverPort):
		base(serverId, serverAddress, serverPort)
		{
			if (serverPort <= 0)
			{
				m_HTTPServerAddress = serverAddress;
			}
			else
			{
				m_HTTPServerAddress = "http://" + serverAddress + ":" + serverPort+"";
			}
		}

		~JR_HTTPConnection()
		{
			disconnectServer();
		}
		
		/// <summary>
		/// 连接服务器
		/// </summary>
		/// <returns></returns>
		public override bool connectServer() 
		{
			try
			{
				// A thread is started only when not connected or the old thread has ended; if one
				// is still running nothing happens and true is still returned.
				if (!m_IsConnect || m_ConnectionThread == null || !m_ConnectionThread.IsAlive)
				{
					m_IsConnect = true;
					m_ConnectionThread = new Thread(threadFunction);
					m_ConnectionThread.Start();
					printLog("connectServer m_HTTPServerAddress =" + m_HTTPServerAddress);
				}
				return true;
			}
			catch (Exception ex)
			{
				printLog("start thread fail=" +  ex );
			}
			return false;
		}

		/// <summary>
		/// 关闭连接
		/// </summary>
		public override bool disconnectServer()
		{
			printLog("disconnectServer m_HTTPServerAddress =" + m_HTTPServerAddress);
			
			// Clearing the flag first lets the loop exit after its current pass, so Join can
			// return, though it blocks for as long as an in-flight request takes.
			m_IsConnect = false;
            try
			{
                if (m_ConnectionThread != null && m_ConnectionThread.IsAlive)
				{
                    m_ConnectionThread.Join(); // Abort is not supported on .NET: the loop ends on m_IsConnect == false
					m_ConnectionThread = null;
				}
			}
			catch(Exception e)
			{
				printError("close thread error =",e);
			}
			
			// The queues are emptied after the thread has been joined, dropping any unsent
			// requests and unread responses.
			m_SendingMessageQueue.clearQueue();
			m_RecvMessageQueue.clearQueue();
			printLog("disconnectServer end");
			return true;
		}

		/// <summary>
		/// 发送线程处理函数
		/// 负责发送消息和接收消息
		/// </summary>
		private void threadFunction()
		{
			printLog("thread begin" + m_IsConnect);
			HttpWebRequest sendRequest = null;
			HttpWebResponse sendResponse = null;
			byte[] recvBuffer = new byte[65536];

			while (m_IsConnect)
			{
				//获取发送队列单的第1个包
				//只有在收到服务器的的响应包后，且包没出错的情况下，才将从队首弹出
				JR_Message myPackage = m_SendingMessageQueue.getFirstMessage();
				if (myPackage == null)
				{
					// With nothing to send, the loop polls every 100 ms.
					Thread.Sleep(100);
					continue;
				}
				try
				{
					//序列化
					printLog("start send "+ myPackage.message.GetType());
					Array.Clear(recvBuffer, 0, recvBuffer.Length);
					int sendBufferSize = JR_MessageCodec.getInstance().serializeMessage(myPackage, ref recvBuffer);
					if (sendBufferSize <= 0)
					{
						throw new Exception("serialize fail, result size <= 0");
					}
					//建立请求
					sendRequest = (HttpWebRequest)WebRequest.Create(m_HTTPServerAddress);
					sendRequest.Method = "post";
					sendRequest.Timeout = 30000;
					sendRequest.ReadWriteTimeout = 15000;
					sendRequest.ContentType = "application/x-www-form-urlencoded";
					using (Stream sendStream = sendRequest.GetRequestStream())
					{
						//发送
						sendStream.Write(recvBuffer, 0, sendBufferSize);
					}
					if(JR_Config.PRINT_SEND_RECV_MESSAGE)
                    {
                        printLog("send " + JsonMapper.ToJson(myPackage));
                    }
                    else
                    {
                        printLog("send " + myPackage.message.GetType() + " success");
                    }

					using (sendResponse = (HttpWebResponse)sendRequest.GetResponse()) 
					{
						if (sendResponse.StatusCode != HttpStatusCode.OK && sendResponse.StatusCode != HttpStatusCode.PartialContent)
						{
							throw new Exception("get response fail , response code = " + sendResponse.StatusCode);
						}
						using (Stream getStream = sendResponse.GetResponseStream())
						{
							Array.Clear(recvBuffer, 0, recvBuffer.Length);
							bool receiveFinished = false;
							int readOffset = 0;
							// Reads until Read returns 0; once the buffer is full the requested
							// count is 0, so Read returns 0 and the loop ends, which makes a
							// 65536-byte response fail the check below and caps accepted responses
							// at 65535 bytes.
							while (!receiveFinished)
							{
								int res = getStream.Read(recvBuffer, readOffset, recvBuffer.Length - readOffset);
								if (res > 0)
								{
									readOffset += res;
								}
								else
								{
									receiveFinished = true;
								}
							}
							if(readOffset == recvBuffer.Length)
							{
								throw new Exception("receive data fail, response size is large than " + recvBuffer.Length);
							}
							//读完之后，反序列化
							JR_Message package = new JR_Message();
							JR_MessageCodec.getInstance().deserializeHead(recvBuffer, 0, out package.head);
							//check data
							if (recvBuffer.Length < package.head.length)
							{
								throw new Exception("receive data fail, recv " + recvBuffer.Length + " bytes < message length " + package.head.length + ", ");
							}
							// The head is decoded from byte 0 and the body from byte 28 up to
							// readOffset, passing the head's code to the codec.
							JR_MessageCodec.getInstance().deserializeBody(recvBuffer, 28, readOffset - 28, package.head.code, out package.message); 
							package.messageError = JR_NetContants.MessageError.Success;
							//放到接受队列中
							m_RecvMessageQueue.enqueueMessage(package);
							//处理完成后，再将发送的消息从队列中弹出
							m_SendingMessageQueue.popFirstMessage();
							if(JR_Config.PRINT_SEND_RECV_MESSAGE)
                            {
                                printLog("recv " + JsonMapper.ToJson(package));
                            }
                            else
                            {
                                printLog("recv " + package.message.GetType());
                            }
						}
					}
				}
				catch (Exception ex)
				{
					// Any failure here, such as a serialize error, a status other than 200 or 206,
					// or an oversize response, leaves the message at the head of the queue for
					// onSendFail to handle.
					onSendFail(myPackage, ex);
				}
                finally
				{
                    if (sendResponse != null)
					{
                        sendResponse.Close();
					}
                    if (sendRequest != null)
					{
                        sendRequest = null;
						
                    }
				}
			}
			printLog("thread quit");
		}

		/// <summary>
		/// 发送消息失败
		/// </summary>
		/// <param name="ex">异常，可能为空</param>
		private void onSendFail(JR_Message message, Exception ex)
		{
			try
			{
                printLog(message.head.code+"send failed ");
				// If retryCount starts at 0, an autoRetry message gets three attempts: after
				// failures 1 and 2 it stays queued and the next loop pass retries it at once
				// without sleeping, and failure 3 aborts it; messages without autoRetry abort on
				// the first failure.
				message.retryCount++;

				var messageAttribute = message.message.GetType().GetCustomAttributes(typeof(JR_MessageAttribute), true);
				bool autoRetry = ((JR_MessageAttribute)messageAttribute[0]).autoRetry;
				if(autoRetry == true && message.retryCount < 3)
				{
					//重试
					printError("send " + message.message.GetType() + " fail(" + message.retryCount + ")", ex);
				}
				else
				{
					//停止发送此消息
					message.messageError = JR_NetContants.MessageError.Sendfail;
					printError("send " + message.message.GetType() + " abort(" + message.retryCount + ")", ex);

					//弹出发送失败的包
					m_SendingMessageQueue.popFirstMessage();

					//放到接受队列中(产生一个服务器无响应的虚拟回应包)
					m_RecvMessageQueue.enqueueMessage(message);
				}
			}
			catch(System.Exception)
			{
			}
		}
	}
}
