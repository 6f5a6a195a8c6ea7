/*
 * Shared network constants and enums: protocol header values, retry counts, timeouts, buffer
 * sizes, key prefixes and error codes.
 */
namespace TaltaNex.Network
{
	public class JR_NetContants
	{
		public const byte JR_PROTOCL_VERSION = 1;
		public const byte JR_PROTOCL_REQ = 1;
		public const byte JR_PROTOCL_RESP = 2;
		public const int JR_PROTOCOL_HEAD_LENGTH = 28;
	
	
		public const int JR_CONNECT_MAX_RETRY = 3;
		public const int JR_CONNECT_TIMEOUT = 1000 * 30;
	
		public const int JR_SENDRECV_MAX_RETRY = 3;
	
		public const int JR_HTTP_SENDRECV_TIMEOUT = 1000 * 15;
		public const int JR_TCP_SENDRECV_TIMEOUT = 1000 * 10;
	
		public const int JR_SELECT_TIMEOUT = 100 * 1000;
		public const int JR_THREAD_SLEEP_TIME = 100;
		public const int JR_TCO_TIMEOUT_CHECK_LOOP = 10;
	
		/// <summary>
		/// 1024 * 64 = 65536 bytes, a power of two, which JR_LoopBuff's index masking needs of any
		/// size it is given.
		/// </summary>
		public const int JR_CONNECTION_BUFFER_SIZE = 1024 * 64;
		public const int JR_DOWNLOAD_BUFFER_SIZE = 1024 * 10;
	
		public const string JR_PROTOCOL_KEY_RELEASE = "REL_KEY_";
		public const string JR_PROTOCOL_KEY_DEV = "DEV_KEY_";
	
		public const int ERROR_CODE_TOKEN_EXPIRE = 99;
		public const int ERROR_CODE_SUCCESS = 0;
	
		public enum ConnectionType
		{
			HTTP,
			TCP
		};
	
		public enum MessageError
		{
			/// <summary>
			/// Every name down to EN_MESSAGE_ERROR_NONE is an alias of Success (0), so Sendfail is
			/// 1 and ReceiveTimeout is 2.
			/// </summary>
			Success = 0,
			NONE = Success,
			None = Success,
			NoError = Success,
			NoERROR = Success,
			NO_ERROR = Success,
			NO_ERROR_MESSAGE = Success,
			SUCCESS = Success,
			SC_Success = Success,
			OK = Success,
			NET_OK = Success,
			NMEC_Ok = Success,
			ResponseOK = Success,
			RESPONSE = Success,
			EN_MESSAGE_ERROR_NONE = Success,
			Sendfail,
			ReceiveTimeout
		};
	
		public enum ConnectionError
		{
			LoseConnection = 0,
			/// <summary>
			/// TokenExpired is 1, distinct from ERROR_CODE_TOKEN_EXPIRE (99).
			/// </summary>
			TokenExpired
		};
	
	}
}
