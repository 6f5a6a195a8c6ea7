/*
 * A TCP client connection that runs one background thread to connect, send queued messages,
 * rebuild incoming messages from a ring buffer and report replies that never arrive. connectServer
 * sets m_IsConnect and starts threadFunction. disconnectServer clears that flag, closes the
 * socket, joins the thread and empties both message queues. The thread shares m_SocketHandle and
 * the two queues with callers. Each loop pass sends at most one message, reads what has arrived,
 * takes one header-or-body step and periodically expires pending requests; a lost connection is
 * retried up to a limit before an empty message is queued and the thread ends.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using TaltaNex.Util;

namespace TaltaNex.Network
{
	public class JR_TCPConnection : JR_ConnectionBase
	{
		private Thread 	m_ConnectionThread;
		private Socket 	m_SocketHandle;
		/// <summary>
		/// When false, a lost socket ends the thread at once and queues the empty loss message
		/// instead of reconnecting.
		/// </summary>
		private bool 	m_AutoReconnect = true;
		
		public JR_TCPConnection (int serverId, string serverAddress, int serverPort, bool autoReconnect)
			: base (serverId, serverAddress, serverPort)
		{
			m_AutoReconnect = autoReconnect;
		}

		~JR_TCPConnection ()
		{
			disconnectServer ();
		}
		public override bool connectServer ()
		{		
			printLog ("start thread");
	
			try {
		
				// Setting the flag before starting the thread makes a repeated call return true
				// without a second thread; if an earlier thread is still alive, no new thread is
				// started.
				if (!m_IsConnect) {
					m_IsConnect = true;
					if ((m_ConnectionThread == null) || (!m_ConnectionThread.IsAlive)) {
				
						m_ConnectionThread = new Thread (new ParameterizedThreadStart (threadFunction));
						m_ConnectionThread.Start (this);	
					}
					printLog ("start thread success");
				}
				return true;
		
			} catch (Exception e) {
				printError ("start thread fail", e);
			}
		
			return false;
		}
		public override bool disconnectServer ()
		{
		
			printLog ("begin disconnect");
			// Clearing the flag first makes the loop's while test fail on its next pass, and Join
			// then blocks the caller until threadFunction returns.
			m_IsConnect = false;
	
			if (m_SocketHandle != null) {
				if (m_SocketHandle.Connected) {
					m_SocketHandle.Close ();
				}
			}
	
			if (m_ConnectionThread != null) {
				if (m_ConnectionThread.IsAlive) {			
					m_ConnectionThread.Join (); // Abort is not supported on .NET: the loop ends on m_IsConnect == false
					m_ConnectionThread = null;
				}
			}
			// Emptied only after the thread is joined, so the thread cannot refill them
			// afterwards.
			m_SendingMessageQueue.clearQueue ();
			m_RecvMessageQueue.clearQueue ();
			printLog ("disconnect success");
	
			return true;
		}	
		
		private void threadFunction (System.Object arg)
		{
			printLog ("thread begin");
			JR_TCPConnection connection = (JR_TCPConnection)arg;
			// sendBuff actually collects received bytes: each read is appended and headers and
			// bodies are taken out of it. buffer is shared scratch space for serializing outgoing
			// messages and copying incoming data.
			JR_LoopBuff 	sendBuff = new JR_LoopBuff (JR_NetContants.JR_CONNECTION_BUFFER_SIZE);
			byte[] 			buffer = new byte[JR_NetContants.JR_CONNECTION_BUFFER_SIZE];
			
			int reconnectCount = 0;
			JR_Message 		recvMessage = null;
			// Maps head.firstTransaction to a sent message awaiting its reply; recvMessage holds a
			// message whose header is parsed but whose body is incomplete.
			Dictionary<long, JR_Message>	recvingMessage = new Dictionary<long, JR_Message> ();
			
			List<long>		timeoutMessage = new List<long> ();
			int 			checkTimeoutNum = 0;
			
			__connectServer (m_ServerAddress, m_ServerPort, out m_SocketHandle);
			
			while (connection.m_IsConnect) {
				
				// Each pass without a socket makes one connect attempt, and success resets the
				// counter. After JR_CONNECT_MAX_RETRY consecutive failures, or at once when auto
				// reconnect is off, a default JR_Message is queued as the loss signal.
				if (m_SocketHandle == null || (!m_SocketHandle.Connected)) {
					if (m_AutoReconnect && reconnectCount < JR_NetContants.JR_CONNECT_MAX_RETRY) {
						reconnectCount++;
						printLog ("auto reconnect sever " + m_ServerAddress + ":" + m_ServerPort + ",count " + reconnectCount);
						if (__connectServer (m_ServerAddress, m_ServerPort, out m_SocketHandle)) {
							reconnectCount = 0;
						}
						
						continue;
					}
					JR_Message loseMsg = new JR_Message ();
					m_RecvMessageQueue.enqueueMessage (loseMsg);
					printLog ("auto reconnect sever " + m_ServerAddress + " fail , disconnect");
					break;
				}
				
				// Only peeked here; it is popped after a full send, so a failure leaves it at the
				// front for onSendFail to retry or abort.
				JR_Message sendMessage = m_SendingMessageQueue.getFirstMessage ();
				
				if (sendMessage != null) {
					sendMessage.retryCount++;
					
					try {
						Array.Clear (buffer, 0, buffer.Length);
						int msgLength = JR_MessageCodec.getInstance ().serializeMessage (sendMessage, ref buffer);
						if (msgLength <= 0) {
							throw new Exception ("serialize " + sendMessage.message.GetType () + " fail");
						}						
						
						int sendLength = __socketSendData (m_SocketHandle, ref buffer, msgLength);
						if (sendLength < 0) {
							throw new Exception ("server " + m_ServerAddress + ":" + m_ServerPort + " send fail");
						}
						
						// A socket that is not writable within the poll returns 0, which also
						// lands here, counts as a failed attempt and drops the socket so the next
						// pass reconnects.
						if (msgLength != sendLength) {
							throw new Exception ("send " + sendMessage.message.GetType () + " fail");
						}
						
						m_SendingMessageQueue.popFirstMessage ();
						
						//wait response message send
						object[] attireArgs = sendMessage.message.GetType ().GetCustomAttributes (typeof(JR_MessageAttribute), true);
						// Only message types whose attribute sets waitResponse are tracked for a
						// reply and can later time out.
						bool needWaitResponse = ((JR_MessageAttribute)attireArgs [0]).waitResponse;
						
						if (needWaitResponse) {
							sendMessage.m_SendTime = DateTime.Now;
							recvingMessage.Add (sendMessage.head.firstTransaction, sendMessage);
						}

						if (JR_Config.PRINT_SEND_RECV_MESSAGE) {
							printLog ("send " + JsonMapper.ToJson (sendMessage));
						} else {
							printLog ("send " + sendMessage.message.GetType () + " success");
						}
												
						sendMessage = null;
						
					} catch (Exception e) {
						onSendFail (ref sendMessage, e);
						__disconnectServer (ref m_SocketHandle);
						continue;
						
					}
				}
				
				//receive message
				try {
					// The read is capped at sendBuff.available() so the ring buffer cannot
					// overflow. Parsing takes two passes: if head.length is 100, the header pass
					// sets recvMessage, and a later pass waits until 100 minus the header length
					// bytes are buffered.
					int realRecv = __socketRecvData (m_SocketHandle, ref buffer, sendBuff.available ());
					if (realRecv < 0) {
						throw new Exception ("recv length <0 ,disconnet");
					}
					
					if (realRecv > 0) {
						sendBuff.put_data (buffer, realRecv);
					}
					if (recvMessage == null) {	
						if (sendBuff.used () >= JR_NetContants.JR_PROTOCOL_HEAD_LENGTH) {
							recvMessage = new JR_Message ();
							sendBuff.get_data (ref buffer, JR_NetContants.JR_PROTOCOL_HEAD_LENGTH);
							JR_MessageCodec.getInstance ().deserializeHead (buffer, 0, out recvMessage.head);
							long bodyLength = (long)recvMessage.head.length - JR_NetContants.JR_PROTOCOL_HEAD_LENGTH;
							// The ring buffer is cleared because its remaining bytes can no longer
							// be trusted to start at a header.
							if (bodyLength < 0 || bodyLength > buffer.Length) {
								recvMessage = null;
								sendBuff.clear ();
								throw new Exception ("recv invalid message length " + bodyLength + " ,disconnet");
							}
						}
						
					} else {
						if (sendBuff.used () >= (recvMessage.head.length - JR_NetContants.JR_PROTOCOL_HEAD_LENGTH)) {
							sendBuff.get_data (ref buffer, recvMessage.head.length - JR_NetContants.JR_PROTOCOL_HEAD_LENGTH);
							JR_MessageCodec.getInstance ().deserializeBody (buffer, 0, recvMessage.head.length - JR_NetContants.JR_PROTOCOL_HEAD_LENGTH, 
							           recvMessage.head.code, out recvMessage.message);
							recvMessage.messageError = JR_NetContants.MessageError.Success;

							m_RecvMessageQueue.enqueueMessage (recvMessage);
							
							// Matching the reply by firstTransaction removes the request from the
							// pending map so it is not reported as timed out later.
							if (recvingMessage.ContainsKey (recvMessage.head.firstTransaction)) {
								recvingMessage.Remove (recvMessage.head.firstTransaction);
							}
							if (JR_Config.PRINT_SEND_RECV_MESSAGE) {
								printLog ("recv " + JsonMapper.ToJson (recvMessage));
							} else {
								printLog ("recv " + recvMessage.message.GetType ());
							}
							
							recvMessage = null;
						}
					}
					
				} catch (Exception e) {
					onRecvFail (e);
					__disconnectServer (ref m_SocketHandle);
					continue;
					
				}
				//check timeout
				
				
				try {
					// The counter starts at 0 and is incremented after the test. With a limit of
					// 10, the first check runs on the twelfth pass and then every eleven passes.
					if (checkTimeoutNum > JR_NetContants.JR_TCO_TIMEOUT_CHECK_LOOP) {
						//check send time out
						foreach (JR_Message recvingMsg in recvingMessage.Values) {
							if (recvingMsg.m_SendTime.AddMilliseconds (JR_NetContants.JR_TCP_SENDRECV_TIMEOUT) < DateTime.Now) {
								timeoutMessage.Add (recvingMsg.head.firstTransaction);
								
								recvingMsg.messageError = JR_NetContants.MessageError.ReceiveTimeout;
								m_RecvMessageQueue.enqueueMessage (recvingMsg);
							}
						}
						// Removal happens in a second loop because removing from a Dictionary
						// while enumerating its Values throws.
						foreach (long firstTransaction in timeoutMessage) {
							recvingMessage.Remove (firstTransaction);
						}
						
						checkTimeoutNum = 0;
					}	
					checkTimeoutNum++;
				} catch (Exception e) {
					onTimeoutFail (e);					
				}
				
				System.Threading.Thread.Sleep (JR_NetContants.JR_THREAD_SLEEP_TIME);
			}
			// Dropping the socket on exit leaves m_SocketHandle null.
			__disconnectServer (ref m_SocketHandle);
			printLog ("thread quit");
		}
		
		
		
		
		/// <summary>
		/// Accepts only digits and dots, so an empty string returns true; any other text is
		/// resolved through DNS.
		/// </summary>
		private bool IsDecimalIp (string ip)
		{
			for (int i=0; i<ip.Length; i++) {
				if ((ip [i] >= '0' && ip [i] <= '9') || ip [i] == '.') {
					continue;
				} else {
					return false;
				}
			}
			return true;
		}
		
		

		protected bool __connectServer (string address, int port, out Socket socket)
		{	
			try {
				printLog ("start connect" + address);
				IPAddress ip = null;
				if (IsDecimalIp (address)) {
					ip = IPAddress.Parse (address);
				} else {
					// The first address returned by DNS is used.
					ip = Dns.GetHostEntry (address).AddressList [0];
				}
				
				printLog ("server ip " + ip.ToString ());
				
				// Connect blocks on an IPv4 socket; after connecting, the socket is switched to
				// non-blocking so the loop drives it through Poll.
				socket = new Socket (AddressFamily.InterNetwork,
		                   SocketType.Stream,
		                   ProtocolType.Tcp);
				
				IPEndPoint hostEndPoint = new IPEndPoint (ip, port);
				socket.Connect (hostEndPoint);
		
				socket.Blocking = false;
				socket.SendTimeout = JR_NetContants.JR_TCP_SENDRECV_TIMEOUT;
				socket.ReceiveTimeout = JR_NetContants.JR_TCP_SENDRECV_TIMEOUT;
				printLog ("connect success");
				return true;
			} catch (Exception e) {
				printError ("connect fail", e);
			}
		
			socket = null;
			return false;
		}	
		/// <summary>
		/// Errors are only logged. Nulling the ref argument in finally also nulls the caller's
		/// field, which sends the loop into its reconnect branch.
		/// </summary>
		protected bool __disconnectServer (ref Socket socket)
		{
			try {		
				if (socket != null) {
					socket.Disconnect (false);
				}
						
				printLog ("disconnect success");
			} catch (Exception e) {
				printError ("disconnect fail", e);			
			} finally {
				socket = null;
			}
			return true;
		}
		
		/// <summary>
		/// Socket.Poll waits up to JR_SELECT_TIMEOUT microseconds; the method returns 0 if the
		/// socket does not become writable in that time.
		/// </summary>
		protected int __socketSendData (Socket socket, ref byte[] buff, int length)
		{
			if (socket.Poll (JR_NetContants.JR_SELECT_TIMEOUT, SelectMode.SelectWrite)) {
		
				int sendLength = socket.Send (buff, 0, length, SocketFlags.None);

				return sendLength;
			} else {
				return 0;
			}
		}
		/// <summary>
		/// Returns 0 when the socket is not readable within the poll wait.
		/// </summary>
		protected int __socketRecvData (Socket socket, ref byte[] buff, int length)
		{
			if (socket.Poll (JR_NetContants.JR_SELECT_TIMEOUT, SelectMode.SelectRead)) {

				int realRecv = socket.Receive (buff, 0, length, SocketFlags.None);

				return realRecv;
			}
			return 0;
		}
		
		
		/// <summary>
		/// With autoRetry and retryCount below JR_SENDRECV_MAX_RETRY, the message stays queued for
		/// the next attempt. Otherwise it is popped and delivered as Sendfail. Because retryCount
		/// rises before each attempt, a limit of 3 aborts on the third failure.
		/// </summary>
		protected void onSendFail (ref JR_Message message, Exception ex)
		{
			object[] attireArgs = message.message.GetType ().GetCustomAttributes (typeof(JR_MessageAttribute), true);
			bool retry = ((JR_MessageAttribute)attireArgs [0]).autoRetry;
			if (retry && message.retryCount < JR_NetContants.JR_SENDRECV_MAX_RETRY) {
				printError ("send " + message.message.GetType () + " fail(" + message.retryCount + ")", ex);
			} else {
				
				m_SendingMessageQueue.popFirstMessage ();
				
				
				message.messageError = JR_NetContants.MessageError.Sendfail;
				m_RecvMessageQueue.enqueueMessage (message);
				printError ("send " + message.message.GetType () + " abort(" + message.retryCount + ")", ex);
			}
		}
		protected void onRecvFail (Exception ex)
		{
			printError ("recv data fail", ex);
		}
		protected void onTimeoutFail (Exception ex)
		{
			printError ("check timeout fail", ex);
		}
	}
}
