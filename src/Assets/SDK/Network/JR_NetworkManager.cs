/*
 * Keeps one persistent Unity object that owns every server connection, keyed by an integer tag,
 * and dispatches what those connections receive. Callers register servers with addServer, connect
 * them and send requests. Each request gets a sequence number, and its response callback is stored
 * under that number. FixedUpdate asks each connection for one received message and routes it on
 * the main thread to the server's error callback, the waiting response callback, or the notify
 * callback for the message code. OnDestroy disconnects all connections and drops every callback.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using TaltaNex.Util;
using TaltaNex.NativeCode;

namespace TaltaNex.Network
{
	public class JR_NetworkManager : MonoBehaviour
	{
		public delegate void NetworkErrorDelegate (JR_NetContants.ConnectionError errorType, int serverTag);
		public delegate void ResponseDelegate (JR_NetContants.MessageError errorType, JR_Message msg);
		public delegate void NotifyDelegate (JR_Message msg);
		
		
		/// <summary>
		/// Last issued request number. Replies are matched to callbacks by looking up
		/// head.firstTransaction against it.
		/// </summary>
		private long								m_Sequence;
		private Dictionary<int, ConnectionArgs>		m_ConnectionMap;
		private Dictionary<long, ResponseDelegate>	m_ResponseDelegates;
		private Dictionary<int, NotifyDelegate>		m_NotifyDelegates;


		
		private static JR_NetworkManager m_Instance = null;

		/// <summary>
		/// Creates the hosting GameObject on first use; Awake runs during AddComponent and builds
		/// the dictionaries.
		/// </summary>
		public static JR_NetworkManager getInstance ()
		{			
			if (m_Instance == null) {
				GameObject obj = new GameObject (); 
				obj.name = "JR_NetworkManager";
				m_Instance = obj.AddComponent<JR_NetworkManager> ();
			}
			return m_Instance;
		}
		/// <summary>
		/// Unity defers Destroy to the end of the frame, so OnDestroy, which disconnects every
		/// server, runs later. The static is cleared now, so the next getInstance builds a new
		/// object.
		/// </summary>
		public static void destroy ()
		{
			GameObject.Destroy (m_Instance.gameObject);
			m_Instance = null;
		}
		
		
		void Awake ()
		{
			GameObject.DontDestroyOnLoad (this.gameObject);
			m_ConnectionMap = new Dictionary<int, ConnectionArgs> ();
			m_ResponseDelegates = new Dictionary< long, ResponseDelegate> ();
			m_NotifyDelegates = new Dictionary< int, NotifyDelegate> ();
			
			m_Instance = this;
			
			JRLogger.getInstance ().printLog ("JR_NetworkManager inited, devbuild " + JR_NativeHelper.getInstance ().isDevBuild ());		
		}
		
		void OnDestroy ()
		{
			JRLogger.getInstance ().printLog ("OnDestory");
			
			foreach (var connArgs in m_ConnectionMap) {
				connArgs.Value.connection.disconnectServer ();
			}
			m_ConnectionMap.Clear ();
			m_NotifyDelegates.Clear ();
			m_ResponseDelegates.Clear ();
			m_Instance = null;
			JRLogger.getInstance ().printLog ("ConnectionPool destroy");
		}
		
		void FixedUpdate ()
		{
			// Iterates over a copy so that a callback may add or remove servers without breaking
			// the enumeration. At most one message per connection is handled per fixed step.
			foreach (var connArgs in new List<KeyValuePair<int, ConnectionArgs>> (m_ConnectionMap)) {
				JR_Message recvMsg = connArgs.Value.connection.getOneResponse ();
				if (recvMsg != null) {
					procerssMessage (connArgs.Key, recvMsg);
				}
				recvMsg = null;
			}
		}

		/// <summary>
		/// Per-server record. beforeResponseDelegate, when set, runs ahead of a request's own
		/// callback.
		/// </summary>
		private class ConnectionArgs
		{
			public int servetTag;
			public JR_ConnectionBase	connection;
			public NetworkErrorDelegate errorDelegate;
			public ResponseDelegate		beforeResponseDelegate;
		}

		//response queue
		private void procerssMessage (int serverTag, JR_Message recvMsg)
		{					
			// A message with no head or no body is how a connection reports a lost link, so it
			// becomes a LoseConnection error for that tag.
			if (recvMsg.head == null || recvMsg.message == null) {
				//connect fail message
				
				ConnectionArgs args = null;
				if (m_ConnectionMap.TryGetValue (serverTag, out args)) {
					if (args.errorDelegate != null) {
						args.errorDelegate (JR_NetContants.ConnectionError.LoseConnection, serverTag);
					}
				}
				
			}else if (IsInherit(recvMsg.message.GetType(), typeof(JR_BaseResponseHead)) && 
				((JR_BaseResponseHead)recvMsg.message).errorCode==JR_NetContants.ERROR_CODE_TOKEN_EXPIRE) 
			{

				// A response whose errorCode marks an expired token raises TokenExpired on the
				// server's error callback. The waiting response callback is dropped without being
				// called.
				ConnectionArgs args = null;
				if (m_ConnectionMap.TryGetValue (serverTag, out args)) {
					if (args.errorDelegate != null) {
						args.errorDelegate (JR_NetContants.ConnectionError.TokenExpired, serverTag);
					}
				}

				ResponseDelegate callback = null;
				if (m_ResponseDelegates.TryGetValue (recvMsg.head.firstTransaction, out callback)) {
					m_ResponseDelegates.Remove(recvMsg.head.firstTransaction);
				}
				
			}else {
				
				// Replies to a pending request, including Sendfail and ReceiveTimeout results, go
				// to the stored callback once and are then forgotten. Anything else goes to the
				// notify callback for its message code, if one is registered.
				ResponseDelegate callback = null;
				NotifyDelegate	notify = null;
				if (m_ResponseDelegates.TryGetValue (recvMsg.head.firstTransaction, out callback)) {
					ConnectionArgs args = null;
					if (m_ConnectionMap.TryGetValue (serverTag, out args) && args.beforeResponseDelegate != null) {
						args.beforeResponseDelegate(recvMsg.messageError, recvMsg);
					}
					
					if (callback != null) {
						callback (recvMsg.messageError, recvMsg);
					}
					m_ResponseDelegates.Remove (recvMsg.head.firstTransaction);
				} else if (m_NotifyDelegates.TryGetValue (recvMsg.head.code, out notify)) {
					if (notify != null) {
						notify (recvMsg);
					}
				}
			}
		}
		
		
		public void init (Assembly asm)
		{			
			JR_MessageCodec.getInstance ().addAssembly (asm);
		}
		/// <summary>
		/// Re-adding a tag first disconnects and removes the old connection. Returns false for a
		/// type other than HTTP or TCP.
		/// </summary>
		public bool addServer(int serverTag, string serverAddress,  int port, bool autoReconnect, JR_NetContants.ConnectionType type, NetworkErrorDelegate errorDelegate)
		{
			if (m_ConnectionMap.ContainsKey (serverTag)) {
				JRLogger.getInstance ().printLog ("server tag=" + serverTag + " exists, remove it");
				removeServer(serverTag);
			}
			JRLogger.getInstance ().printLog ("add server tag=" + serverTag + ",address=" + serverAddress + ",port=" + port);	
			JR_ConnectionBase connection = null;
			if (type == JR_NetContants.ConnectionType.HTTP) {
				connection = new JR_HTTPConnection (serverTag, serverAddress, port);
			} else if (type == JR_NetContants.ConnectionType.TCP) {
				connection = new JR_TCPConnection (serverTag, serverAddress, port, autoReconnect);
			}
			
			if (connection != null) {
				
				ConnectionArgs args = new ConnectionArgs();
				args.servetTag = serverTag;
				args.connection = connection;
				args.errorDelegate = errorDelegate;
				
				
				m_ConnectionMap.Add (serverTag, args);
				return true;
			}
			return false;
		}
		public bool removeServer (int serverTag)
		{
			JRLogger.getInstance ().printLog ("removeServer");
			ConnectionArgs args = null;
			if (m_ConnectionMap.TryGetValue (serverTag, out args)) {
				args.connection.disconnectServer ();
				m_ConnectionMap.Remove (serverTag);
			}
			
			return true;
		}
		
		public bool connectServer (int serverTag)
		{
			bool result = false;
			ConnectionArgs args = null;
			if (m_ConnectionMap.TryGetValue (serverTag, out args)) {
				// Returns false when the tag is unknown or the connection is already up.
				if (!args.connection.isConnect ()) {
					result = args.connection.connectServer ();
				}
			}
			return result;
		}
		public bool disconnectServer (int serverTag)
		{
			JRLogger.getInstance ().printLog ("disconnectServer");
			bool result = false;
			ConnectionArgs args = null;
			if (m_ConnectionMap.TryGetValue (serverTag, out args)) {			
				result = args.connection.disconnectServer ();
			}
			return result;
		}
		
		
		/// <summary>
		/// A code holds at most one notify callback; registering replaces the previous one.
		/// </summary>
		public bool registerNotifyDelegate (int msgCode, NotifyDelegate notifyCallback)
		{
			if (notifyCallback == null) {				
				return false;
			}
			
			unregisterNotifyDelegate (msgCode);
			
			m_NotifyDelegates.Add (msgCode, notifyCallback);
			return true;
		}
		public void unregisterNotifyDelegate (int msgCode)
		{
			NotifyDelegate callback = null;
			if (m_NotifyDelegates.TryGetValue (msgCode, out callback)) {
				m_NotifyDelegates.Remove (msgCode);
			}
			
		}

		/// <summary>
		/// The sequence advances on every call, even for an unknown tag, which returns 0. After
		/// long.MaxValue - 1 the next number is 1, so 0 and long.MaxValue are never handed out. A
		/// connection that refuses the request still returns the number but stores no callback.
		/// </summary>
		public long sendRequest (int serverTag, JR_BaseRequestHead request, ResponseDelegate responseCallback)
		{
			m_Sequence++;
			if (m_Sequence == long.MaxValue) {
				m_Sequence = 1;
			}
			
			ConnectionArgs args = null;
			if (m_ConnectionMap.TryGetValue (serverTag, out args)) {			
				if (args.connection.sendRequest (request, m_Sequence)) {
					if (responseCallback != null) {
						m_ResponseDelegates.Add (m_Sequence, responseCallback);
					}
				}
				return m_Sequence;
			}
			return 0;
		}
		
		public void clearMessageQueueByTag (int serverTag)
		{
			ConnectionArgs args = null;
			if (m_ConnectionMap.TryGetValue (serverTag, out args)) {
				args.connection.clearMessageQueue ();
			}
		}
		

		
		/// <summary>
		/// Walks up the base-type chain, so it holds at any depth of inheritance but is false when
		/// type is BaseType itself.
		/// </summary>
		private bool IsInherit(Type type, Type BaseType)
		{
			if(type.BaseType == null)
				return false;
			
			if(type.BaseType == BaseType)
				return true;
			
			return IsInherit(type.BaseType, BaseType);
		}
	}
}
