// Stand-in for the game's servers: not a rebuild. Each port decodes requests with the game's own
// JR_MessageCodec, records them, and answers with the matching response (request code + 100000)
// taken from what a test queued, else from <RespClass>.json in the data folder (an object, or an
// array of successive answers), else errorCode 0 with empty fields. HTTP GET serves files/ downloads.
// Its clock starts at 0 (1970) and moves with the engine's time, as the game's frames do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TaltaNex.Network;

public class StandInServers : IDisposable
{
	public class Received
	{
		public int port;
		public int code;
		public object message;
	}

	public readonly List<Received> Requests = new List<Received>();
	public string DataDir;
	readonly Dictionary<int, Type> m_Types = new Dictionary<int, Type>();
	readonly Dictionary<string, Queue<object>> m_Queued = new Dictionary<string, Queue<object>>();
	readonly Dictionary<string, int> m_FileAnswerIndex = new Dictionary<string, int>();
	readonly List<TcpListener> m_Tcp = new List<TcpListener>();
	readonly List<Socket> m_TcpClients = new List<Socket>();
	readonly object m_Lock = new object();
	volatile bool m_Stopped;
	bool m_Registered;

	public StandInServers(string dataDir)
	{
		DataDir = dataDir;
		Assembly game = typeof(JR_Message).Assembly;
		foreach (Type t in game.GetTypes())
		{
			object[] attrs = t.GetCustomAttributes(typeof(JR_MessageAttribute), false);
			if (attrs.Length > 0)
			{
				m_Types[((JR_MessageAttribute)attrs[0]).messageCode] = t;
			}
		}
	}

	/// user center 7010, server list 8011, resource server 6667, and the ports the served
	/// server list names on 127.0.0.1: game modules 9020 and 9021 (HTTP), chat 9011 (TCP)
	public StandInServers StartDefault()
	{
		foreach (int port in new int[] { 7010, 8011, 6667, 9020, 9021 })
		{
			StartHttp(port);
		}
		StartTcp(9011);
		return this;
	}

	/// forgets what was received and queued, and answers from another data folder
	public void Reset(string dataDir)
	{
		lock (m_Lock)
		{
			DataDir = dataDir;
			Requests.Clear();
			m_Queued.Clear();
			m_FileAnswerIndex.Clear();
		}
	}

	/// queue one answer for the response class (used before the data files)
	public void Answer(object response)
	{
		lock (m_Lock)
		{
			string name = response.GetType().Name;
			if (!m_Queued.ContainsKey(name))
			{
				m_Queued[name] = new Queue<object>();
			}
			m_Queued[name].Enqueue(response);
		}
	}

	public List<T> RequestsOf<T>()
	{
		List<T> list = new List<T>();
		lock (m_Lock)
		{
			foreach (Received r in Requests)
			{
				if (r.message is T)
				{
					list.Add((T)r.message);
				}
			}
		}
		return list;
	}

	public void StartHttp(int port)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		m_Tcp.Add(listener);
		Thread thread = new Thread(() => HttpAcceptLoop(listener, port));
		thread.IsBackground = true;
		thread.Start();
	}

	public void StartTcp(int port)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		m_Tcp.Add(listener);
		Thread thread = new Thread(() => TcpAcceptLoop(listener, port));
		thread.IsBackground = true;
		thread.Start();
	}

	/// sends an unasked message (a notify) to every client of the TCP ports: the next of <NotifyClass>.json
	/// in the data folder (an object, or an array of successive ones), as another player's action makes it
	public void Push(string notifyClass)
	{
		Type type = null;
		foreach (Type t in m_Types.Values)
		{
			if (t.Name == notifyClass) type = t;
		}
		if (type == null)
		{
			throw new ArgumentException("no message class " + notifyClass);
		}
		object notify;
		lock (m_Lock)
		{
			notify = FromFile(type);
		}
		if (notify == null)
		{
			throw new FileNotFoundException("no " + notifyClass + ".json in " + DataDir);
		}
		byte[] data = Encode(FillEmpty(notify, 0), 0);
		lock (m_TcpClients)
		{
			foreach (Socket s in m_TcpClients)
			{
				try { s.Send(data); } catch (Exception) { }
			}
		}
	}

	void HttpAcceptLoop(TcpListener listener, int port)
	{
		while (!m_Stopped)
		{
			Socket client;
			try { client = listener.AcceptSocket(); }
			catch (Exception) { return; }
			Thread thread = new Thread(() => HttpExchange(client, port));
			thread.IsBackground = true;
			thread.Start();
		}
	}

	/// one plain HTTP/1.1 exchange: POST carries a game message, GET fetches a file of files/
	void HttpExchange(Socket client, int port)
	{
		try
		{
			using (NetworkStream stream = new NetworkStream(client, true))
			{
				string requestLine = ReadLine(stream);
				int contentLength = 0;
				string line;
				while ((line = ReadLine(stream)).Length > 0)
				{
					if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
					{
						contentLength = int.Parse(line.Substring(15).Trim());
					}
				}
				string[] parts = requestLine.Split(' ');
				string status = "200 OK";
				byte[] reply = new byte[0];
				if (parts[0] == "GET")
				{
					string path = Path.Combine(DataDir ?? ".", "files", Uri.UnescapeDataString(parts[1].TrimStart('/')));
					if (File.Exists(path))
					{
						reply = File.ReadAllBytes(path);
					}
					else
					{
						status = "404 Not Found";
					}
				}
				else
				{
					byte[] body = new byte[contentLength];
					int got = 0;
					while (got < contentLength)
					{
						int n = stream.Read(body, got, contentLength - got);
						if (n <= 0) break;
						got += n;
					}
					reply = Handle(port, body);
				}
				byte[] header = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + reply.Length
					+ "\r\nContent-Type: application/octet-stream\r\nConnection: close\r\n\r\n");
				stream.Write(header, 0, header.Length);
				stream.Write(reply, 0, reply.Length);
			}
		}
		catch (Exception e)
		{
			Console.Error.WriteLine("stand-in server " + port + ": " + e.Message);
			try { client.Close(); } catch (Exception) { }
		}
	}

	static string ReadLine(Stream stream)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		int b;
		while ((b = stream.ReadByte()) >= 0 && b != '\n')
		{
			if (b != '\r') sb.Append((char)b);
		}
		return sb.ToString();
	}

	void TcpAcceptLoop(TcpListener listener, int port)
	{
		while (!m_Stopped)
		{
			Socket client;
			try { client = listener.AcceptSocket(); }
			catch (Exception) { return; }
			lock (m_TcpClients) { m_TcpClients.Add(client); }
			Thread thread = new Thread(() => TcpClientLoop(client, port));
			thread.IsBackground = true;
			thread.Start();
		}
	}

	void TcpClientLoop(Socket client, int port)
	{
		try
		{
			while (!m_Stopped)
			{
				byte[] head = ReadExactly(client, JR_NetContants.JR_PROTOCOL_HEAD_LENGTH);
				int length = BitConverter.ToInt32(head, 1);
				byte[] body = ReadExactly(client, length - head.Length);
				byte[] whole = new byte[length];
				Array.Copy(head, whole, head.Length);
				Array.Copy(body, 0, whole, head.Length, body.Length);
				byte[] reply = Handle(port, whole);
				if (reply.Length > 0)
				{
					client.Send(reply);
				}
			}
		}
		catch (Exception) { }
		lock (m_TcpClients) { m_TcpClients.Remove(client); }
	}

	static byte[] ReadExactly(Socket s, int count)
	{
		byte[] data = new byte[count];
		int got = 0;
		while (got < count)
		{
			int n = s.Receive(data, got, count - got, SocketFlags.None);
			if (n <= 0)
			{
				throw new IOException("closed");
			}
			got += n;
		}
		return data;
	}

	/// decodes one request and returns the encoded answer (empty when the request waits for none)
	public byte[] Handle(int port, byte[] data)
	{
		JRCom_MessageHead head;
		JR_MessageCodec.getInstance().deserializeHead(data, 0, out head);
		object request;
		if (!m_Registered)
		{
			// the game registers its messages at start (InitGameLib); a test that skips it gets them here
			m_Registered = true;
			try { JR_MessageCodec.getInstance().deserializeBody(new byte[8], 0, 8, head.code, out request); }
			catch (Exception e) { if (e.Message.Contains("not defined")) JR_MessageCodec.getInstance().addAssembly(typeof(JR_Message).Assembly); }
		}
		JR_MessageCodec.getInstance().deserializeBody(data, JR_NetContants.JR_PROTOCOL_HEAD_LENGTH,
			head.length - JR_NetContants.JR_PROTOCOL_HEAD_LENGTH, head.code, out request);
		lock (m_Lock)
		{
			Received r = new Received();
			r.port = port;
			r.code = head.code;
			r.message = request;
			Requests.Add(r);
		}
		Type respType;
		if (!m_Types.TryGetValue(head.code + 100000, out respType))
		{
			return new byte[0];
		}
		return Encode(ResponseFor(respType), head.firstTransaction);
	}

	object ResponseFor(Type respType)
	{
		object response;
		lock (m_Lock)
		{
			Queue<object> queued;
			if (m_Queued.TryGetValue(respType.Name, out queued) && queued.Count > 0)
			{
				response = queued.Dequeue();
			}
			else
			{
				response = FromFile(respType) ?? Activator.CreateInstance(respType);
			}
		}
		// a game server answers with its time (milliseconds since 1970) where the answer gives none
		ResponseGameHead game = response as ResponseGameHead;
		if (game != null && game.currectTime == 0)
		{
			game.currectTime = (long)(UnityEngine.Time.realtimeSinceStartup * 1000);
		}
		return FillEmpty(response, 0);
	}

	/// the next message of <Class>.json in the data folder (an object, or an array of successive ones), or null
	object FromFile(Type type)
	{
		string file = DataDir == null ? null : Path.Combine(DataDir, type.Name + ".json");
		if (file == null || !File.Exists(file))
		{
			return null;
		}
		JToken token = JToken.Parse(File.ReadAllText(file));
		if (token is JArray)
		{
			int index;
			m_FileAnswerIndex.TryGetValue(type.Name, out index);
			JArray answers = (JArray)token;
			token = answers[Math.Min(index, answers.Count - 1)];
			m_FileAnswerIndex[type.Name] = index + 1;
		}
		return token.ToObject(type);
	}

	static byte[] Encode(object message, long transaction)
	{
		object[] attrs = message.GetType().GetCustomAttributes(typeof(JR_MessageAttribute), false);
		JR_Message package = new JR_Message();
		package.head = new JRCom_MessageHead();
		package.head.version = JR_NetContants.JR_PROTOCL_VERSION;
		package.head.type = JR_NetContants.JR_PROTOCL_RESP;
		package.head.code = ((JR_MessageAttribute)attrs[0]).messageCode;
		package.head.firstTransaction = transaction;
		package.message = message;
		byte[] buffer = new byte[JR_NetContants.JR_CONNECTION_BUFFER_SIZE];
		int length = JR_MessageCodec.getInstance().serializeMessage(package, ref buffer);
		byte[] data = new byte[length];
		Array.Copy(buffer, data, length);
		return data;
	}

	/// the codec needs every list and nested object present: absent ones go out empty
	static object FillEmpty(object obj, int depth)
	{
		if (obj == null || depth > 8)
		{
			return obj;
		}
		foreach (FieldInfo f in obj.GetType().GetFields())
		{
			if (f.GetCustomAttributes(typeof(JR_FieldAttribute), true).Length == 0)
			{
				continue;
			}
			object value = f.GetValue(obj);
			Type t = f.FieldType;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				if (value == null)
				{
					f.SetValue(obj, Activator.CreateInstance(t));
				}
				else
				{
					foreach (object item in (System.Collections.IList)value)
					{
						FillEmpty(item, depth + 1);
					}
				}
			}
			else if (t == typeof(byte[]) && value == null)
			{
				f.SetValue(obj, new byte[0]);
			}
			else if (t.IsClass && t != typeof(string) && t != typeof(byte[]) && t != typeof(object))
			{
				f.SetValue(obj, FillEmpty(value ?? Activator.CreateInstance(t), depth + 1));
			}
		}
		return obj;
	}

	public void Dispose()
	{
		m_Stopped = true;
		foreach (TcpListener l in m_Tcp)
		{
			try { l.Stop(); } catch (Exception) { }
		}
		lock (m_TcpClients)
		{
			foreach (Socket s in m_TcpClients)
			{
				try { s.Close(); } catch (Exception) { }
			}
			m_TcpClients.Clear();
		}
	}
}
