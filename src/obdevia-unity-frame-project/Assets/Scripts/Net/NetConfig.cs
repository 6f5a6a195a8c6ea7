/// <summary>
/// Holds fixed network settings as constants: result codes, host names and ports, and a tag and ID
/// for each server kind. Account, lobby, recharge and resource servers each have a dev and a
/// release host and port, while game, PvP and chatroom servers carry only a tag and an ID, and
/// every tag equals its ID.
/// </summary>
public class NetConfig {
	public const int ERROR_CODE_SUCCESS = 0;
	public const int ERROR_CODE_PURCHASE_ACTIVITY_PRODUCT_ZERO = 1;
	public const int ERROR_CODE_TOKEN_EXPIRE = 99;
	public const string ACCOUNT_SERVER_DEV = "devserver.example";
	/// <summary>
	/// Ports are declared as short, so any port above 32767 would not fit.
	/// </summary>
	public const short ACCOUNT_SERVER_PORT_DEV = 7010;
	public const string ACCOUNT_SERVER_RELEASE = "login.example";
	public const short ACCOUNT_SERVER_PORT_RELEASE = 7010;
	//连接类型
	public const int ACCOUNT_SERVER_TAG = 1;
	//配置ID
	public const int ACCOUNT_SERVER_ID = 1;
	//大厅服务器
	public const string LOBBY_SERVER_DEV = "devserver.example";
	/// <summary>
	/// The lobby's dev and release ports differ (8011 against 8010), unlike the account and
	/// recharge ports.
	/// </summary>
	public const short LOBBY_SERVER_PORT_DEV = 8011;
	public const string LOBBY_SERVER_RELEASE = "lobby.example";
	public const short LOBBY_SERVER_PORT_RELEASE = 8010;
	//连接类型
	public const int LOBBY_SERVER_TAG = 0;
	//配置大厅IP
	public const int LOBBY_SERVER_ID = 0;

	//充值服务器
	public const int RECHARGE_SERVER_TAG = 10;
	//配置充值IP
	public const int RECHARGE_SERVER_ID = 10;
	public const string RECHARGE_SERVER_ADDRESS_DEV = "devserver.example";
	public const short RECHARGE_SERVER_ADDRESS_DEV_PORT = 6900;
	public const string RECHARGE_SERVER_ADDRESS_RELEASE = "pay.example";
	public const short RECHARGE_SERVER_ADDRESS_RELEASE_PORT = 6900;

	//游戏服务器
	public const int GAME_SERVER_TAG = 20;
	//配置游戏服务器IP
	public const int GAME_SERVER_ID = 20;
	//配置PvP游戏服务器IP
	public const int PVP_SERVER_TAG = 21;
	public const int PVP_SERVER_ID = 21;
	/// <summary>
	/// All seven tags differ: 0, 1, 10, 11, 20, 21 and 100.
	/// </summary>
	public const int CHATROOM_SERVER_TAG = 11;
	public const int CHATROOM_SERVER_ID = 11;

	//资源服务器
	public const string RESOURCE_SERVER_DEV = "devserver.example";
	/// <summary>
	/// The resource server's dev and release ports differ (6667 against 6020).
	/// </summary>
	public const short RESOURCE_SERVER_PORT_DEV = 6667;
	public const string RESOURCE_SERVER_RELEASE = "download.example";
	public const short RESOURCE_SERVER_PORT_RELEASE = 6020;
	//连接类型
	public const int RESOURCE_SERVER_TAG = 100;
	public const int RESOURCE_SERVER_ID = 100;
}
